namespace C1.Win.BeldaTor
{
	/// <summary>
	/// Which object model a hyperlink was mapped from.
	/// </summary>
	internal enum C1MappingSource
	{
		BeldaTor
	}
}
