using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace C1.Win.BrataRel
{
	partial class BrataRel
	{
		/// <summary>Gets or sets the site of the control when it is hosted within an <see cref="System.ComponentModel.ISite">ISite</see>.</summary>
		public override System.ComponentModel.ISite Site
		{
			get { return base.Site; }
			set
			{
				// The flag allows cursor changes while the site is assigned.
				_suspendCursorChange = true;
				base.Site = value;
				_suspendCursorChange = false;
			}
		}
	}
}
