using System;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Map
{
    /// <summary>
    /// The dialog that manages the layers of the current view. What it offered is lost: opening it raises.
    /// </summary>
    public class ManageLayersForm : Form
    {
        public ManageLayersForm(ViewManager viewManager, ListView layersListView)
        {
            throw new NotSupportedException("ManageLayersForm is lost.");
        }
    }
}
