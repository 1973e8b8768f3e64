using System;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Action that selects multiple chart items.
	/// </summary>
	public enum SelectActionEnum
	{
		/// <summary>
		/// Hovering over elements (mouse over)
		/// </summary>
		MouseOver,
		
		/// <summary>
		/// Clicking on elements.
		/// </summary>
		Click,
	};
}
