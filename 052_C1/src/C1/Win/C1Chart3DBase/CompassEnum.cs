namespace C1.Win.C1Chart3DBase
{
	/// <summary>
	/// Compass enumeration specifies a direction from the focal point 
	/// that the first data point appears.
	/// </summary>
	public enum CompassEnum
	{
		/// <summary>
		/// North direction.
		/// </summary>
		North,
		/// <summary>
		/// South direction.
		/// </summary>
		South,
		/// <summary>
		/// East direction.
		/// </summary>
		East,
		/// <summary>
		/// West direction.
		/// </summary>
		West
	};
}
