/*
 * A standard Button subclass with no added behavior, hidden from the designer toolbox.
 */
using System.Windows.Forms;

namespace Internal
{
    [System.ComponentModel.ToolboxItem(false)]
    internal class PlainButton : System.Windows.Forms.Button
    {
		#region .ctor
		public PlainButton()
            : base()
		{
		}
		#endregion .ctor
    }
}
