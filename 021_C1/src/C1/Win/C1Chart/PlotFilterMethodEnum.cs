using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Specifies the plot filter method.
	/// </summary>
	public enum PlotFilterMethodEnum
	{
		/// <summary>
		/// No filter on complex plots.
		/// </summary>
		None,
		
		/// <summary>
		/// Default filter on complex plots.
		/// </summary>
		Default,
		
		/// <summary>
		/// Alternative filter on complex plots.
		/// </summary>
		Alternative,
	};
}
