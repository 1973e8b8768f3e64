using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Base of the Roadsoft and laptop data collector dialogs.
    /// </summary>
    public partial class RSLDCBaseForm : Form
    {
    }

    /// <summary>
    /// Base of the Roadsoft windows that dock in the map program's dock panel.
    /// </summary>
    public partial class RSLDCBaseDockableForm : DockContent
    {
        /// <summary>The key the dock panel saves and restores the window's place under.</summary>
        public string PersistString => GetPersistString();
    }
}
