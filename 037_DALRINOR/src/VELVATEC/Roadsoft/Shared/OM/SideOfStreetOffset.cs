namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// The side of the road a located point is offset to. Left, Center and Right carry the sign of the
	/// offset (the stored OffsetPosition and the sidewalk Side use -1, 0 and 1); None and Unknown mark a
	/// point whose side is not used or not known.
	/// </summary>
	public enum SideOfStreetOffset
	{
		Left = -1,
		Center = 0,
		Right = 1,
		None = 2,
		Unknown = 3
	}
}
