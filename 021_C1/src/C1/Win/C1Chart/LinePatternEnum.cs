using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Specifies the line pattern for line and grid properties.
	/// </summary>
	public enum LinePatternEnum
	{
		/// <summary>
		/// Solid line pattern.
		/// </summary>
		Solid,
		
		/// <summary>
		/// Dash line pattern.
		/// </summary>
		Dash,
		
		/// <summary>
		/// Dot line pattern.
		/// </summary>
		Dot,
		
		/// <summary>
		/// Dash with a dot line pattern.
		/// </summary>
		DashDot,
		
		/// <summary>
		/// Dash with two dot line pattern.
		/// </summary>
		DashDotDot,
		
		/// <summary>
		/// No line.
		/// </summary>
		None,
	};
}
