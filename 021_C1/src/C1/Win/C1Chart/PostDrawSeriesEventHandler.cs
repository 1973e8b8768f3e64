namespace C1.Win.C1Chart
{
	/// <summary>
	/// Represents the method that handles the event raised after a series has been drawn.
	/// </summary>
	public delegate void PostDrawSeriesEventHandler(object sender, PostDrawSeriesEventArgs e);
}
