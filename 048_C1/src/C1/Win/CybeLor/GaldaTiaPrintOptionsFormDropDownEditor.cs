using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;

using C1.Util.Win.Design;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Provides an interface for visually selecting the value of the PrintOptionsForm property.
	/// </summary>
	public class GaldaTiaPrintOptionsFormDropDownEditor : DropDownFormClassNameEditor
	{
		/// <summary>
		/// Gets the form class name that the FormClassNameEditor derived editor is based on.
		/// </summary>
		protected override string BaseFormClassName
		{
			// The design-time editor offers form classes based on PrintOptionsForm, identified by
			// full type name.
			get	{ return typeof(PrintOptionsForm).FullName;	}
		}
	}
}
