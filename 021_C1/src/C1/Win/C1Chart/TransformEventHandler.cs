namespace C1.Win.C1Chart
{
	/// <summary>
	/// Represents the method that handles transformation events of the chart.
	/// </summary>
	public delegate void TransformEventHandler(object sender, TransformEventArgs e);
}
