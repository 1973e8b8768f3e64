/*
 * Reports scroll limits as the negated maximums of the root element's horizontal and vertical
 * scroll bars; a vertical maximum of 300 gives Y -300.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using C1.Framework;
using C1.Util.Win;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>Gets the scroll limits of the panel.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point ScrollLimits
		{
			get { return new Point(-XInputPanel.ScrollBarHorizontal.Maximum, -XInputPanel.ScrollBarVertical.Maximum); }
		}
	}
}
