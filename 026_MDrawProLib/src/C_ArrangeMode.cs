namespace MDrawProLib
{
	// Arrange mode for Paste
	public enum C_ArrangeMode
	{
		/// <summary>
		/// Negative value, so code that treats the mode as unsigned must handle -1.
		/// </summary>
		AM_RECTANGLE = -1,
		AM_SCALE = 0,
		AM_BOUND = 1,
	}
}
