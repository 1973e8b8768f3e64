namespace C1.Win.C1Chart3DBase
{
	/// <summary>
	/// Provide name in Legend for some series in ChartGroup and set rectangle for PointLabels 
	/// </summary>
	public interface IChartSeriesInfo
	{
		/// <summary>
		/// The count of labels.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Returns array of labels.
		/// </summary>
		string[] GetLabels();
		
		/// <summary>
		/// Return array of unique labels.
		/// </summary>
		/// <returns>Array of strings</returns>
		string[] GetLabelsUnique();

		/// <summary>
		/// Calls for setting the PointLabel.Rectangle.
		/// </summary>
		/// <param name="series">Zero-based series index</param>
		/// <param name="rect">Series Rectangle</param>
		void SetSeriesRect(int series, System.Drawing.Rectangle rect);
	}
}
