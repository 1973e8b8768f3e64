namespace C1.Win.C1Chart
{
	/// <summary>
	/// Represents the method that handles the event raised before a tooltip is shown.
	/// </summary>
	public delegate void ShowTooltipEventHandler(object sender, ShowTooltipEventArgs e);
}
