using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>Gets or sets the cursor that is displayed when the mouse pointer is over the control.</summary>
		public override Cursor Cursor
		{
			get { return base.Cursor; }
			set
			{
				// The flag lets OnCursorChanged raise the event only for a cursor set directly.
				_suspendCursorChange = true;
				base.Cursor = value;
				_suspendCursorChange = false;
			}
		}
	}
}
