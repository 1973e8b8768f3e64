using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Specifies how lines are drawn in a line chart.
	/// </summary>
	public enum PlotLinesMethodEnum
	{
		/// <summary>
		/// Normal line drawing.
		/// </summary>
		Lines,
		
		/// <summary>
		/// Draws smoothed lines between points.
		/// </summary>
		Splines,
	};
}
