using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Provides some convenience methods for the <see cref="DockContent"/>
    /// </summary>
    public static class DockContentExtensions
    {
        /// <summary>
        /// Asserts the cursor should retain the picture/hand cursor when the TabStripControl of its parent <see cref="DockContent.PanelPane"/> is visible
        /// </summary>
        /// <param name="dc">The parent <see cref="DockContent"/></param>
        public static void MaintainContextMenuStripCursorOnTabStrip(this DockContent dc)
        {
            // The cursor is set once now for an already docked pane and again on every active
            // document change, because the tab strip may not exist yet or may be replaced when
            // documents move.
            if (dc.PanelPane != null)
                dc.PanelPane.TabStripControl.Cursor = System.Windows.Forms.Cursors.Hand;
           // The handler is never removed, so calling this twice for the same content subscribes
           // twice. The null-conditional check covers contents that are not currently docked.
           dc.DockPanel.ActiveDocumentChanged += (o, args) =>
           {
                if (dc.PanelPane?.TabStripControl != null)
                    dc.PanelPane.TabStripControl.Cursor = System.Windows.Forms.Cursors.Hand;
            };
        }
    }
}
