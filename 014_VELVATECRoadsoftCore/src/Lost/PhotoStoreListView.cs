using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// A control that shows photos of the photo store as large icons in its list view.
    /// </summary>
    public class PhotoStoreListView : UserControl
    {
        public PhotoStoreListView()
        {
            ListView = new ListView { Dock = DockStyle.Fill, View = View.LargeIcon };
            Controls.Add(ListView);
        }

        /// <summary>The list that holds the photos' items.</summary>
        public ListView ListView { get; }
    }
}
