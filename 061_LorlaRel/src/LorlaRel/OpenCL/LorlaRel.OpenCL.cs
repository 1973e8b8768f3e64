/*
 * Declares two public and two internal int enums for OpenCL device type, memory flags, version and
 * device vendor.
 */
#pragma warning restore 1591

namespace LorlaRel.OpenCL
{
	public enum DRAROVEL_OpenCLDeviceType : int
	{
		CPU = 0x00,
		GPU = 0x01,
		Accelerator = 0x02
	}
	/// <summary>
	/// Each flag is its own bit, so flags combine with OR; for example, ReadOnly | CopyHostPtr is
	/// 0x24.
	/// </summary>
	[System.FlagsAttribute]
	public enum DRAROVEL_OpenCLMemoryFlag : int
	{
		ReadWrite = 0x01,
		WriteOnly = 0x02,
		ReadOnly = 0x04,
		UseHostPtr = 0x08,
		AllocHostPtr = 0x10,
		CopyHostPtr = 0x20,
		HostWriteOnly = 0x40,
		HostReadOnly = 0x80,
		HostNoAccess = 0x100
	}
	enum T_OpenCLVersion : int
	{
		OpenCL_1_0 = 0x00,
		OpenCL_1_1 = 0x01,
		OpenCL_1_2 = 0x02,
		OpenCL_2_0 = 0x03,
		OpenCL_2_1 = 0x04,
		OpenCL_2_2 = 0x05
	}
	enum T_clDeviceVendor : int
	{
		Nvidia = 0x00,
		AMD = 0x01,
		Intel = 0x02,
		Unknown = 0x03
	}
}
