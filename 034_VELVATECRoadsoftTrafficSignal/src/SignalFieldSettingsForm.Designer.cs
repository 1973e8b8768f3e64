namespace VELVATEC.Roadsoft.TrafficSignal
{
    partial class SignalFieldSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this._SignalFieldSettingsSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.Signal_TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._SignalFieldSettingsSmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _SignalFieldSettingsSmartPropertyGrid
            // 
            this._SignalFieldSettingsSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SignalFieldSettingsSmartPropertyGrid.CommentsHeight = 70;
            this._SignalFieldSettingsSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SignalFieldSettingsSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignalFieldSettingsSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SignalFieldSettingsSmartPropertyGrid.LabelColumnWidthRatio = 0.3D;
            this._SignalFieldSettingsSmartPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this._SignalFieldSettingsSmartPropertyGrid.Name = "_SignalFieldSettingsSmartPropertyGrid";
            this._SignalFieldSettingsSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SignalFieldSettingsSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SignalFieldSettingsSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SignalFieldSettingsSmartPropertyGrid.Size = new System.Drawing.Size(350, 658);
            this._SignalFieldSettingsSmartPropertyGrid.TabIndex = 35;
            this._SignalFieldSettingsSmartPropertyGrid.Text = "Field Visibility";
            this._SignalFieldSettingsSmartPropertyGrid.ToolTipMode = (VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)3;
            // 
            // Signal_TableLayoutPanel
            // 
            this.Signal_TableLayoutPanel.ColumnCount = 1;
            this.Signal_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.Signal_TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Signal_TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.Signal_TableLayoutPanel.Name = "Signal_TableLayoutPanel";
            this.Signal_TableLayoutPanel.RowCount = 1;
            this.Signal_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.Signal_TableLayoutPanel.Size = new System.Drawing.Size(350, 658);
            this.Signal_TableLayoutPanel.TabIndex = 36;
            // 
            // SignalFieldSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 658);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._SignalFieldSettingsSmartPropertyGrid);
            this.Controls.Add(this.Signal_TableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignalFieldSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TabText = "Field Visibility";
            this.Text = "Field Visibility";
            this.Load += new System.EventHandler(this.SignalFieldSettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._SignalFieldSettingsSmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private VisualHint.SmartPropertyGrid.PropertyGrid _SignalFieldSettingsSmartPropertyGrid;
        private System.Windows.Forms.TableLayoutPanel Signal_TableLayoutPanel;
    }
}
