namespace MDrawProLib
{
	// Status for ExportStartBuffer ReceiveBuffer Callback
	public enum C_ExportState
	{
		/// <summary>
		/// Zero signals the end of the export.
		/// </summary>
		EXP_FINISH  = 0,
		EXP_START   = 1,
		EXP_PROCESS = 2,
		EXP_SKIP    = 3,
	}
}
