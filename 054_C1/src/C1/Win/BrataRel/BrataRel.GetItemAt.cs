using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>
		/// Gets the <see cref="InputComponent"/> which exists at the point that you specify.
		/// </summary>
		/// <param name="point">The Point at which to find the InputComponent.</param>
		/// <returns>The InputComponent that exists at the specified point.</returns>
		public InputComponent GetItemAt(Point point)
		{
			// Disabled components are included here, unlike mouse hit-testing.
			return GetComponentUnderPoint(point, this.PointToScreen(point), true);
		}
	}
}
