using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Sign
{
    class SupportDefaultsFormDockParent : RSLDCBaseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private TableLayoutPanel _SignTableLayoutPanel;
        private DockPanel _DockPanel;

        /// <summary>
        /// Create a new form dock parent support defaults form
        /// </summary>
        /// <param name="settings">Roadsoft sign module settings</param>
        public SupportDefaultsFormDockParent(SignModuleSettings settings)
        {
            InitializeComponent();
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);

            Load += (s, e) =>
            {
                _SupportFieldSettingsForm = new SupportFieldSettingsForm(settings);
                _SupportFieldSettingsForm.Show(_DockPanel, DockState.Document);


                _SupportDefaultsForm = new SupportDefaultsForm();
                _SupportDefaultsForm.Show(_DockPanel, DockState.Document);
            };
        }

        private SupportDefaultsForm _SupportDefaultsForm;
        private SupportFieldSettingsForm _SupportFieldSettingsForm;

        #region Form Events
        private void SignDefaultsFormDockParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            _SupportDefaultsForm.Close();
            _SupportFieldSettingsForm.Close();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
            DockPanelGradient dockPanelGradient1 = new DockPanelGradient();
            TabGradient tabGradient1 = new TabGradient();
            DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
            DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
            TabGradient tabGradient2 = new TabGradient();
            DockPanelGradient dockPanelGradient2 = new DockPanelGradient();
            TabGradient tabGradient3 = new TabGradient();
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            TabGradient tabGradient4 = new TabGradient();
            TabGradient tabGradient5 = new TabGradient();
            DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
            TabGradient tabGradient6 = new TabGradient();
            TabGradient tabGradient7 = new TabGradient();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SupportDefaultsFormDockParent));
            _SignTableLayoutPanel = new TableLayoutPanel();
            _DockPanel = new DockPanel();
            _SignTableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _SignTableLayoutPanel
            // 
            _SignTableLayoutPanel.ColumnCount = 4;
            _SignTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _SignTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _SignTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _SignTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _SignTableLayoutPanel.Controls.Add(_DockPanel, 1, 0);
            _SignTableLayoutPanel.Dock = DockStyle.Fill;
            _SignTableLayoutPanel.Location = new Point(0, 0);
            _SignTableLayoutPanel.Name = "_SignTableLayoutPanel";
            _SignTableLayoutPanel.RowCount = 2;
            _SignTableLayoutPanel.RowStyles.Add(new RowStyle());
            _SignTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _SignTableLayoutPanel.RowStyles.Add(new RowStyle());
            _SignTableLayoutPanel.Size = new Size(463, 506);
            _SignTableLayoutPanel.TabIndex = 27;
            // 
            // _DockPanel
            // 
            _DockPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _SignTableLayoutPanel.SetColumnSpan(_DockPanel, 4);
            _DockPanel.DockBackColor = SystemColors.Control;
            _DockPanel.DocumentStyle = DocumentStyle.DockingSdi;
            _DockPanel.Location = new Point(3, 3);
            _DockPanel.Name = "_DockPanel";
            _DockPanel.Size = new Size(457, 500);
            dockPanelGradient1.EndColor = SystemColors.ControlLight;
            dockPanelGradient1.StartColor = SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = SystemColors.Control;
            tabGradient1.StartColor = SystemColors.Control;
            tabGradient1.TextColor = SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = SystemColors.ControlLightLight;
            tabGradient2.StartColor = SystemColors.ControlLightLight;
            tabGradient2.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = SystemColors.Control;
            dockPanelGradient2.StartColor = SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = SystemColors.ControlLight;
            tabGradient3.StartColor = SystemColors.ControlLight;
            tabGradient3.TextColor = SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new Font("Segoe UI", 9F);
            tabGradient4.EndColor = SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = LinearGradientMode.Vertical;
            tabGradient4.StartColor = SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = SystemColors.Control;
            tabGradient5.StartColor = SystemColors.Control;
            tabGradient5.TextColor = SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = SystemColors.ControlLight;
            dockPanelGradient3.StartColor = SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = LinearGradientMode.Vertical;
            tabGradient6.StartColor = SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = Color.Transparent;
            tabGradient7.StartColor = Color.Transparent;
            tabGradient7.TextColor = SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            _DockPanel.TabIndex = 34;
            // 
            // SupportDefaultsFormDockParent
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(463, 506);
            Controls.Add(_SignTableLayoutPanel);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SupportDefaultsFormDockParent";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Support Defaults";
            FormClosing += new FormClosingEventHandler(SignDefaultsFormDockParent_FormClosing);
            _SignTableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
