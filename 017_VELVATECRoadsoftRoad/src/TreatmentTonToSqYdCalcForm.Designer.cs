namespace VELVATEC.Roadsoft.Road
{
    partial class TreatmentTonToSqYdCalcForm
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
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PropertyGridEntry = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._PropertyGridResults = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ApplyButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGridEntry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGridResults)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._PropertyGridEntry, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._PropertyGridResults, 1, 0);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 2, 1);
            this._TableLayoutPanel.Controls.Add(this._ApplyButton, 1, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(533, 403);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _PropertyGridEntry
            // 
            this._PropertyGridEntry.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PropertyGridEntry.CommentsHeight = 70;
            this._PropertyGridEntry.CommentsVisibility = true;
            this._PropertyGridEntry.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._PropertyGridEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGridEntry.GridColor = System.Drawing.Color.LightSteelBlue;
            this._PropertyGridEntry.Location = new System.Drawing.Point(3, 3);
            this._PropertyGridEntry.Name = "_PropertyGridEntry";
            this._PropertyGridEntry.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.UpDown;
            this._PropertyGridEntry.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._PropertyGridEntry.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._PropertyGridEntry.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._PropertyGridEntry.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._PropertyGridEntry.Size = new System.Drawing.Size(259, 363);
            this._PropertyGridEntry.TabIndex = 1;
            this._PropertyGridEntry.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Radix;
            this._PropertyGridEntry.Text = "PropertyGrid";
            this._PropertyGridEntry.ToolTipMode = ((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ShowForLabel | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ShowForProperty)));
            this._PropertyGridEntry.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._PropertyGridEntry_PropertyChanged);
            // 
            // _PropertyGridResults
            // 
            this._PropertyGridResults.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._PropertyGridResults, 2);
            this._PropertyGridResults.CommentsHeight = 70;
            this._PropertyGridResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGridResults.Location = new System.Drawing.Point(268, 3);
            this._PropertyGridResults.Name = "_PropertyGridResults";
            this._PropertyGridResults.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.UpDown;
            this._PropertyGridResults.ReadOnlyVisual = VisualHint.SmartPropertyGrid.PropertyGrid.ReadOnlyVisuals.Light;
            this._PropertyGridResults.SelectedBackColor = System.Drawing.Color.DodgerBlue;
            this._PropertyGridResults.Size = new System.Drawing.Size(262, 363);
            this._PropertyGridResults.TabIndex = 2;
            this._PropertyGridResults.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.On;
            this._PropertyGridResults.Text = "PropertyGrid";
            this._PropertyGridResults.ToolTipMode = ((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ShowForLabel | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ShowForProperty)));
            // 
            // _CancelButton
            // 
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._CancelButton.Location = new System.Drawing.Point(445, 372);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(84, 28);
            this._CancelButton.TabIndex = 3;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _ApplyButton
            // 
            this._ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ApplyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._ApplyButton.Location = new System.Drawing.Point(370, 372);
            this._ApplyButton.Name = "_ApplyButton";
            this._ApplyButton.Size = new System.Drawing.Size(69, 28);
            this._ApplyButton.TabIndex = 4;
            this._ApplyButton.Text = "Apply";
            this._ApplyButton.UseVisualStyleBackColor = true;
            this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
            // 
            // TreatmentTonToSqYdCalcForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(533, 403);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TreatmentTonToSqYdCalcForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calculator";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGridEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGridResults)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGridEntry;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGridResults;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _ApplyButton;
    }
}
