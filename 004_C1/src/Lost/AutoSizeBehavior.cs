namespace C1.Win.FlexReport
{
	/// <summary>
	/// How a field or section takes its height from its content: <see cref="None"/> keeps the
	/// designed height; the others let the content make it taller (and, with
	/// <see cref="CanGrowAndShrink"/>, shorter).
	/// </summary>
	public enum AutoSizeBehavior
	{
		None,
		CanGrow,
		CanGrowAndShrink,
		Grow,
	}
}
