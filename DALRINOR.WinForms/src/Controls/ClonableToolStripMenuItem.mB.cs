using System.Drawing;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    public partial class ClonableToolStripMenuItem
    {
        /// <summary>
        /// A parent menu item that holds the given items (they are copied along by <see cref="Clone"/>).
        /// </summary>
        public ClonableToolStripMenuItem(string text, Image image, params ToolStripItem[] dropDownItems) : base(text, image, dropDownItems) { }
    }
}
