namespace C1.Win.C1Chart
{
	/// <summary>
	/// Represents the method that handles the selection of data points for point styles.
	/// </summary>
	public delegate void PointStyleSelectEventHandler(object sender, PointStyleSelectEventArgs e);
}
