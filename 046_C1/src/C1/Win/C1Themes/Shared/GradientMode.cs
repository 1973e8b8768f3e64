namespace C1.Win.C1Themes.Shared
{
	/// <summary>
	/// Direction of a theme gradient (this assembly's own copy of the shared piece).
	/// </summary>
	internal enum GradientMode
	{
		None = 0,
		Horizontal = 1,
		Vertical = 2,
		DiagonalDown = 3,
		DiagonalUp = 4,
		Radial = 5,
	}
}

/// <summary>
/// Converts theme gradient settings (this assembly's own copy of the shared piece).
/// </summary>
internal static class GradientConverter
{
	/// <summary>
	/// Maps a gradient angle to its mode: 90 is Vertical, 135 DiagonalUp, 45 DiagonalDown, any other angle Horizontal.
	/// </summary>
	public static C1.Win.C1Themes.Shared.GradientMode ToGradientMode(float angle)
	{
		if (angle == 90)
			return C1.Win.C1Themes.Shared.GradientMode.Vertical;
		if (angle == 135)
			return C1.Win.C1Themes.Shared.GradientMode.DiagonalUp;
		if (angle == 45)
			return C1.Win.C1Themes.Shared.GradientMode.DiagonalDown;
		return C1.Win.C1Themes.Shared.GradientMode.Horizontal;
	}
}
