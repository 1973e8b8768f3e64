namespace MDrawProLib
{
	// Drawing mode of opened (visited) instance of containers
	public enum C_OpenDraw
	{
		/// <summary>
		/// Zero draws an opened container in full.
		/// </summary>
		OPDR_FULL = 0,
		OPDR_CONTAINER = 1,
		OPDR_HATCHED = 2,
	}
}
