namespace C1.Win.C1Chart
{
	/// <summary>
	/// The shading type specifies how the color set in the <see cref="C1.Win.C1Chart.ChartElement.Color"/> property is used
	/// to draw a chart element.
	/// Specifically, it determines the color used to shade the lower right bottom 
	/// corner of the chart elements.
	/// </summary>
	public enum ShadingEnum
	{
		/// <summary>
		/// Draws the chart element in a flat color.
		/// </summary>
		None,
		/// <summary>
		/// Draws the chart element in a lighter color than what is set in the <see cref="C1.Win.C1Chart.ChartElement.Color"/>
		/// property.
		/// </summary>
		ColorLight,
		/// <summary>
		/// Draws the chart element in a darker color than what is set in the <see cref="C1.Win.C1Chart.ChartElement.Color"/>
		/// property.
		/// </summary>
		ColorDark,
	};
}
