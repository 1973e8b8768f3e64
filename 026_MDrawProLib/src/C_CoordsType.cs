namespace MDrawProLib
{
	// Coordinate type for X0, Y0, Move etc.
	public enum C_CoordsType
	{
		CRD_LOGIC = 0,
		/// <summary>
		/// Evaluates to 2; CRD_SET and CRD_OFFSET are both 4096 and CRD_CHECK and CRD_DEFAULT both
		/// 8192, and CRD_CHANGE is 4096 | 8192.
		/// </summary>
		CRD_LOGIC_LOCAL = CRD_LOGIC+2,
		CRD_PIXELS = 4,
		CRD_ADD = 16,
		CRD_ROTATED = 512,
		CRD_SET = 4096,
		CRD_OFFSET = 4096,
		CRD_CHECK = 8192,
		CRD_DEFAULT = 8192,
		CRD_CHANGE = 12288,
	}
}
