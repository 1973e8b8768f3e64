namespace C1.Win.Chart.Interaction
{
	/// <summary>
	/// How the range slider's thumbs move when the mouse is pressed outside the selected range.
	/// </summary>
	public enum RangeSliderScrollBehavior
	{
		/// <summary>Nothing moves.</summary>
		None,
		/// <summary>The whole selected range moves.</summary>
		Range,
		/// <summary>The nearest thumb moves.</summary>
		Thumb
	}
}
