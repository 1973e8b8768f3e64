/*
 * Hosts two docked document panes in one dialog: a field-visibility grid bound to the module
 * settings and a defaults form bound to the data manager. Both child forms are created in the Load
 * handler and docked into the panel that InitializeComponent builds. FormClosing closes both of
 * them before the host goes away.
 */
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Culvert
{
    internal class CulvertDefaultsFormDockParent : RSLDCBaseForm
    {
        private System.ComponentModel.IContainer components;
        private CulvertDefaultsForm _CulvertDefaultsForm;
        private CulvertFieldSettingsForm _CulvertFieldSettingsForm;
        private CulvertDataManager _CDM;
        private DockPanel _DockPanel;

        public CulvertDefaultsFormDockParent(CulvertModuleSettings settings, CulvertDataManager dataManager)
            : base()
        {
            InitializeComponent();
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);
            _CDM = dataManager;

            // The settings pane is shown first and the defaults pane second, both as Document
            // panes in the same SDI-style dock panel.
            this.Load += delegate
            {
                _CulvertFieldSettingsForm = new CulvertFieldSettingsForm(settings);
                _CulvertFieldSettingsForm.Show(_DockPanel, DockState.Document);

                _CulvertDefaultsForm = new CulvertDefaultsForm(_CDM);
                _CulvertDefaultsForm.Show(_DockPanel, DockState.Document);
            };
        }

        private void CulvertDefaultsFormDockParent_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            _CulvertDefaultsForm?.Close();
            _CulvertFieldSettingsForm?.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CulvertDefaultsFormDockParent));
            _DockPanel = new DockPanel();
            this.SuspendLayout();
            // 
            // _DockPanel
            // 
            _DockPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _DockPanel.DockBackColor = SystemColors.Control;
            _DockPanel.DocumentStyle = DocumentStyle.DockingSdi;
            _DockPanel.Location = new Point(2, 0);
            _DockPanel.Margin = new Padding(3, 4, 3, 4);
            _DockPanel.Name = "_DockPanel";
            _DockPanel.Size = new Size(586, 772);
            _DockPanel.TabIndex = 35;
            // 
            // CulvertDefaultsFormDockParent
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(588, 770);
            this.Controls.Add(_DockPanel);
            this.Font = new Font("Segoe UI", 10F);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CulvertDefaultsFormDockParent";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Culvert Defaults";
            this.FormClosing += new FormClosingEventHandler(CulvertDefaultsFormDockParent_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
