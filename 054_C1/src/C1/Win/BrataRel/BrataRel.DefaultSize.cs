using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Util.Win;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>Gets the default size of the control.</summary>
		protected override Size DefaultSize
		{
			// Default size is 240 × 150 pixels.
			get { return new Size(240, 150); }
		}
	}
}
