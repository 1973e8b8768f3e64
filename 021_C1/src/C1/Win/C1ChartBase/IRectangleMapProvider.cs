using System.Drawing;
using System.ComponentModel;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// Provides access to regions of rendered objects.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IRectangleMapProvider
	{
		/// <summary>
		/// The number of rectangle preffered.
		/// </summary>
		int RectCount{get;}

		/// <summary>
		/// Returns the client rectangle specified by given zero-based index.
		/// </summary>
		/// <param name="i">The index.</param>
		/// <returns>Client rectangle.</returns>
		Rectangle GetRect(int i );
	}
}
