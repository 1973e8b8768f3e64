using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DALRINOR.DockPanelSuite
{
    /// <summary>
    /// Makes float windows that behave as ordinary windows: sizable, with minimize and maximize buttons, and
    /// shown in the taskbar, so a floated content can be handled on its own (e.g. on a second screen).
    /// </summary>
    public class CustomFloatWindowFactory : DockPanelExtender.IFloatWindowFactory
    {
        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane) => new CustomFloatWindow(dockPanel, pane);

        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds) => new CustomFloatWindow(dockPanel, pane, bounds);

        private sealed class CustomFloatWindow : FloatWindow
        {
            public CustomFloatWindow(DockPanel dockPanel, DockPane pane) : base(dockPanel, pane)
            {
                Dress();
            }

            public CustomFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds) : base(dockPanel, pane, bounds)
            {
                Dress();
            }

            private void Dress()
            {
                FormBorderStyle = FormBorderStyle.Sizable;
                ShowInTaskbar = true;
                MinimizeBox = true;
                MaximizeBox = true;
            }
        }
    }
}
