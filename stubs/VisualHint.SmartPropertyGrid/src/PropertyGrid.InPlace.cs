// Stand-in for VisualHint's Smart PropertyGrid: the in-place editor control of the grid.
using System.Windows.Forms;

namespace VisualHint.SmartPropertyGrid
{
    public partial class PropertyGrid
    {
        private Control _InPlaceControl;

        /// <summary>
        /// The control that edits the selected value in place. The stand-in edits no value in place:
        /// its editor is one hidden control, so hiding it is harmless.
        /// </summary>
        public Control InPlaceControl
        {
            get { return _InPlaceControl ?? (_InPlaceControl = new Control { Visible = false }); }
        }
    }
}
