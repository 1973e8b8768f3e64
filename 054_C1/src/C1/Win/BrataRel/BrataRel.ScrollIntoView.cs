using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>
		/// Displays the scroll bars and scrolls the element into view.
		/// </summary>
		/// <param name="inputComponent">The <see cref="InputComponent"/> to scroll into view.</param>
		public void ScrollIntoView(InputComponent inputComponent)
		{
			if (inputComponent != null)
			{
				BrataRel icp = inputComponent.InputPanel;

				if (icp != null)
				{
					XInputElement ce = inputComponent.XInputElement;

					// Only visible components hosted in their own panel are scrolled.
					if (ce.IsVisible && ce.HostControl == icp)
					{
						icp.XInputPanel.ScrollablePanel.ScrollIntoView(ce);
						// Pumps messages so the scroll is painted before returning.
						Application.DoEvents();
					}
				}
			}
		}

		/// <summary>
		/// Displays the scroll bars and scrolls the element into view.
		/// </summary>
		/// <param name="pt">A point in the control's coordinate system to scroll into view.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ScrollIntoView(Point pt)
		{
			// nothing
		}

		/// <summary>
		/// Displays the scroll bars and scrolls the element into view.
		/// </summary>
		/// <param name="r">A <see cref="System.Drawing.Rectangle"/> to scroll into view.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ScrollIntoView(Rectangle r)
		{
			// nothing
		}
	}
}
