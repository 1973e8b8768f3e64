/*
 * Dialog that hosts four sign-defaults editor forms as document tabs in one DockPanel. The
 * constructor builds the controls, applies a global dock theme, and then waits for Load to create
 * and show the child forms. Only the field settings form is given the settings object. When the
 * dialog closes, each child form is closed explicitly. A PropertyChanged event is exposed both
 * publicly and through INotifyPropertyChanged.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Sign
{
    using System;
    using System.ComponentModel;
    using Shared;

    internal class SignDefaultsFormDockParent : RSLDCBaseForm, INotifyPropertyChanged
    {
        private SignFieldSettingsForm _SignFieldSettingsForm;
        private SignCodeDefaultsForm _SignCodeDefaultsForm;
        private SignTypeDefaultsForm _SignTypeDefaultsForm;
        private SignGlobalDefaultsForm _SignGlobalDefaultsForm;
        private System.ComponentModel.IContainer components;

        public SignDefaultsFormDockParent(SignModuleSettings settings)
        {
            InitializeComponent();
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(this);
            // Child forms are created in Load, after InitializeComponent has built _DockPanel.
            // They are shown as documents in this order.
            this.Load += (s, e) =>
            {
                this._SignFieldSettingsForm = new SignFieldSettingsForm(settings);
                this._SignFieldSettingsForm.Show(this._DockPanel, DockState.Document);

                this._SignCodeDefaultsForm = new SignCodeDefaultsForm();
                this._SignCodeDefaultsForm.Show(this._DockPanel, DockState.Document);

                this._SignTypeDefaultsForm = new SignTypeDefaultsForm();
                this._SignTypeDefaultsForm.Show(this._DockPanel, DockState.Document);

                this._SignGlobalDefaultsForm = new SignGlobalDefaultsForm();
                this._SignGlobalDefaultsForm.Show(this._DockPanel, DockState.Document);
            };

        }

        /// <summary>
        /// Marks the compiler-generated backing field as non-serialized, so subscribed handlers are
        /// not serialized with the form.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The explicit interface event forwards to the public event, so both share one handler
        /// list.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { this.PropertyChanged += value; }
            remove { this.PropertyChanged -= value; }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local before the null check so the invoked list cannot
            // change between the check and the call.
            PropertyChangedEventHandler changed = this.PropertyChanged;
            if (changed != null)
            {
                changed(this, new PropertyChangedEventArgs(propertyName));
            }
        }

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignDefaultsFormDockParent));
            this._SignTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this._SignTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SignTableLayoutPanel
            // 
            this._SignTableLayoutPanel.ColumnCount = 4;
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SignTableLayoutPanel.Controls.Add(this._DockPanel, 1, 0);
            this._SignTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SignTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SignTableLayoutPanel.Name = "_SignTableLayoutPanel";
            this._SignTableLayoutPanel.RowCount = 2;
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignTableLayoutPanel.Size = new System.Drawing.Size(691, 662);
            this._SignTableLayoutPanel.TabIndex = 27;
            // 
            // _DockPanel
            // 
            this._DockPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            this._SignTableLayoutPanel.SetColumnSpan(this._DockPanel, 4);
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this._DockPanel.Location = new System.Drawing.Point(3, 4);
            this._DockPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(685, 654);
            this._DockPanel.TabIndex = 34;
            // 
            // SignDefaultsFormDockParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(691, 662);
            this.Controls.Add(this._SignTableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignDefaultsFormDockParent";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sign Defaults";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SignDefaultsFormDockParent_FormClosing);
            this._SignTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each child is closed in code, so its own closing logic runs while the parent is closing.
        /// </summary>
        private void SignDefaultsFormDockParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            this._SignCodeDefaultsForm.Close();
            this._SignGlobalDefaultsForm.Close();
            this._SignTypeDefaultsForm.Close();
            this._SignFieldSettingsForm.Close();
        }

        private System.Windows.Forms.TableLayoutPanel _SignTableLayoutPanel;
        private DockPanel _DockPanel;
    }
}
