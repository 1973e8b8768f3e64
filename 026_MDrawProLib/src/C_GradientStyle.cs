namespace MDrawProLib
{
	// Constants for gradient brush structure
	public enum C_GradientStyle
	{
		/// <summary>
		/// Zero means no gradient.
		/// </summary>
		GRS_NONE = 0,
		GRS_LEFTTORIGHT = 1,
		GRS_TOPTOBOTTOM = 2,
		GRS_CENTERHORZ = 3,
		GRS_CENTERVERT = 4,
	}
}
