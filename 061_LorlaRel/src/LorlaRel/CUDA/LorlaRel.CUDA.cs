/*
 * Declares three internal int enums, each value written out, for function cache preference,
 * context limits and shared-memory bank size; warning CS1591 is restored first.
 */
#pragma warning restore 1591

namespace LorlaRel.CUDA
{
	internal enum CUfunc_cache : int
	{
		CU_FUNC_CACHE_PREFER_NONE = 0x00,
		CU_FUNC_CACHE_PREFER_SHARED = 0x01,
		CU_FUNC_CACHE_PREFER_L1 = 0x02,
		CU_FUNC_CACHE_PREFER_EQUAL = 0x03
	}
	internal enum CUlimit : int
	{
		CU_LIMIT_STACK_SIZE = 0x00,
		CU_LIMIT_PRINTF_FIFO_SIZE = 0x01,
		CU_LIMIT_MALLOC_HEAP_SIZE = 0x02,
		CU_LIMIT_DEV_RUNTIME_SYNC_DEPTH = 0x03,
		CU_LIMIT_DEV_RUNTIME_PENDING_LAUNCH_COUNT = 0x04,
		/// <summary>
		/// Equals 5, one past the last named limit.
		/// </summary>
		CU_LIMIT_MAX = 0x05
	}
	internal enum CUsharedconfig : int
	{
		CU_SHARED_MEM_CONFIG_DEFAULT_BANK_SIZE = 0x00,
		CU_SHARED_MEM_CONFIG_FOUR_BYTE_BANK_SIZE = 0x01,
		CU_SHARED_MEM_CONFIG_EIGHT_BYTE_BANK_SIZE = 0x02
	}
}
