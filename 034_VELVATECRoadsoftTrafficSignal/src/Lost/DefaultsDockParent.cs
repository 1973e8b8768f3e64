using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// The signal defaults dialog: a window whose dock panel hosts the defaults of the signal devices
    /// (SignalDefaultsForm), opened on the given device. The module manager opens it on device 0, the
    /// module form on the current signal's device. Written from its callers (the class is lost).
    /// </summary>
    public class DefaultsDockParent : Form
    {
        private readonly DockPanel _DockPanel;
        private readonly SignalDefaultsForm _SignalDefaultsForm;
        private readonly TrafficSignalModuleSettings _Settings;

        public DefaultsDockParent(short deviceID, TrafficSignalModuleSettings settings)
        {
            _Settings = settings;

            Text = "Defaults";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Size = new System.Drawing.Size(640, 560);

            _DockPanel = new DockPanel { Dock = DockStyle.Fill, DocumentStyle = DocumentStyle.DockingWindow };
            Controls.Add(_DockPanel);
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(_DockPanel);

            _SignalDefaultsForm = new SignalDefaultsForm(deviceID);
            _SignalDefaultsForm.Show(_DockPanel, DockState.Document);
        }

        /// <summary>The module settings the dialog was opened with.</summary>
        public TrafficSignalModuleSettings Settings { get { return _Settings; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _SignalDefaultsForm.Dispose();
                _DockPanel.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
