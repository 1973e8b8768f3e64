namespace VELVATEC.Roadsoft.Driveway
{
    partial class DrivewayFieldSettingsForm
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
        private VisualHint.SmartPropertyGrid.PropertyGrid _DwayFieldSettingsSmartPropertyGrid;

        private System.Windows.Forms.TableLayoutPanel Dway_TableLayoutPanel;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Dway_TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DwayFieldSettingsSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.Dway_TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DwayFieldSettingsSmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // Dway_TableLayoutPanel
            // 
            this.Dway_TableLayoutPanel.ColumnCount = 1;
            this.Dway_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.Dway_TableLayoutPanel.Controls.Add(this._DwayFieldSettingsSmartPropertyGrid, 0, 0);
            this.Dway_TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Dway_TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.Dway_TableLayoutPanel.Name = "Dway_TableLayoutPanel";
            this.Dway_TableLayoutPanel.RowCount = 1;
            this.Dway_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.Dway_TableLayoutPanel.Size = new System.Drawing.Size(281, 450);
            this.Dway_TableLayoutPanel.TabIndex = 36;
            // 
            // _DwayFieldSettingsSmartPropertyGrid
            // 
            this._DwayFieldSettingsSmartPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._DwayFieldSettingsSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._DwayFieldSettingsSmartPropertyGrid.CommentsHeight = 70;
            this._DwayFieldSettingsSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._DwayFieldSettingsSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._DwayFieldSettingsSmartPropertyGrid.LabelColumnWidthRatio = 0.3;
            this._DwayFieldSettingsSmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._DwayFieldSettingsSmartPropertyGrid.Name = "_DwayFieldSettingsSmartPropertyGrid";
            this._DwayFieldSettingsSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._DwayFieldSettingsSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._DwayFieldSettingsSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._DwayFieldSettingsSmartPropertyGrid.Size = new System.Drawing.Size(275, 444);
            this._DwayFieldSettingsSmartPropertyGrid.TabIndex = 34;
            this._DwayFieldSettingsSmartPropertyGrid.Text = "Field Visibility";
            this._DwayFieldSettingsSmartPropertyGrid.ToolTipMode = ((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues)));
            // 
            // DrivewayFieldSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(281, 450);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this.Dway_TableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DrivewayFieldSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TabText = "Field Visibility";
            this.Text = "Field Visibility";
            this.Load += new System.EventHandler(this.DrivewayFieldSettingsForm_Load);
            this.Dway_TableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DwayFieldSettingsSmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
