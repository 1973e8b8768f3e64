namespace VELVATEC.Roadsoft.Interchange
{
    partial class InterchangeDetailsForm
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
            this.components = new System.ComponentModel.Container();
            this._DetailsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._InterchangeDetailsPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._InterchangeDetailsLabel = new System.Windows.Forms.Label();
            this._AllButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PrintButton = new System.Windows.Forms.Button();
            this._SaveTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SaveButton = new System.Windows.Forms.Button();
            this._RevertButton = new System.Windows.Forms.Button();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._DetailsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._InterchangeDetailsPropertyGrid)).BeginInit();
            this._AllButtonsTableLayoutPanel.SuspendLayout();
            this._SaveTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DetailsTableLayoutPanel
            // 
            this._DetailsTableLayoutPanel.ColumnCount = 2;
            this._DetailsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._DetailsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._DetailsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._DetailsTableLayoutPanel.Controls.Add(this._InterchangeDetailsPropertyGrid, 0, 1);
            this._DetailsTableLayoutPanel.Controls.Add(this._InterchangeDetailsLabel, 0, 0);
            this._DetailsTableLayoutPanel.Controls.Add(this._AllButtonsTableLayoutPanel, 1, 0);
            this._DetailsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DetailsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._DetailsTableLayoutPanel.Name = "_DetailsTableLayoutPanel";
            this._DetailsTableLayoutPanel.RowCount = 2;
            this._DetailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._DetailsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._DetailsTableLayoutPanel.Size = new System.Drawing.Size(728, 667);
            this._DetailsTableLayoutPanel.TabIndex = 2;
            // 
            // _InterchangeDetailsPropertyGrid
            // 
            this._InterchangeDetailsPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._DetailsTableLayoutPanel.SetColumnSpan(this._InterchangeDetailsPropertyGrid, 2);
            this._InterchangeDetailsPropertyGrid.DisabledForeColor = System.Drawing.SystemColors.WindowFrame;
            this._InterchangeDetailsPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._InterchangeDetailsPropertyGrid.GridColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._InterchangeDetailsPropertyGrid.HighlightedTextColor = System.Drawing.SystemColors.ControlText;
            this._InterchangeDetailsPropertyGrid.Location = new System.Drawing.Point(3, 38);
            this._InterchangeDetailsPropertyGrid.Name = "_InterchangeDetailsPropertyGrid";
            this._InterchangeDetailsPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Grid;
            this._InterchangeDetailsPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            this._InterchangeDetailsPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._InterchangeDetailsPropertyGrid.ReadOnlyForeColor = System.Drawing.Color.Silver;
            this._InterchangeDetailsPropertyGrid.SelectedBackColor = System.Drawing.Color.Khaki;
            this._InterchangeDetailsPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LemonChiffon;
            this._InterchangeDetailsPropertyGrid.Size = new System.Drawing.Size(722, 626);
            this._InterchangeDetailsPropertyGrid.TabIndex = 34;
            this._InterchangeDetailsPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Grid;
            this._InterchangeDetailsPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.AutomaticOnEllipsis;
            // 
            // _InterchangeDetailsLabel
            // 
            this._InterchangeDetailsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._InterchangeDetailsLabel.AutoSize = true;
            this._InterchangeDetailsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._InterchangeDetailsLabel.Location = new System.Drawing.Point(3, 22);
            this._InterchangeDetailsLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._InterchangeDetailsLabel.Name = "_InterchangeDetailsLabel";
            this._InterchangeDetailsLabel.Size = new System.Drawing.Size(176, 13);
            this._InterchangeDetailsLabel.TabIndex = 0;
            this._InterchangeDetailsLabel.Text = "Selected Interchange Details:";
            // 
            // _AllButtonsTableLayoutPanel
            // 
            this._AllButtonsTableLayoutPanel.ColumnCount = 2;
            this._AllButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this._AllButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this._AllButtonsTableLayoutPanel.Controls.Add(this._PrintButton, 1, 0);
            this._AllButtonsTableLayoutPanel.Controls.Add(this._SaveTableLayoutPanel, 0, 0);
            this._AllButtonsTableLayoutPanel.Location = new System.Drawing.Point(531, 3);
            this._AllButtonsTableLayoutPanel.Name = "_AllButtonsTableLayoutPanel";
            this._AllButtonsTableLayoutPanel.RowCount = 1;
            this._AllButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._AllButtonsTableLayoutPanel.Size = new System.Drawing.Size(194, 29);
            this._AllButtonsTableLayoutPanel.TabIndex = 36;
            // 
            // _PrintButton
            // 
            this._PrintButton.AutoSize = true;
            this._PrintButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._PrintButton.Location = new System.Drawing.Point(133, 3);
            this._PrintButton.Name = "_PrintButton";
            this._PrintButton.Padding = new System.Windows.Forms.Padding(1);
            this._PrintButton.Size = new System.Drawing.Size(56, 23);
            this._PrintButton.TabIndex = 2;
            this._PrintButton.Text = "Print";
            this._PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTips.SetToolTip(this._PrintButton, "Print Data");
            this._PrintButton.UseVisualStyleBackColor = true;
            this._PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
            // 
            // _SaveTableLayoutPanel
            // 
            this._SaveTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._SaveTableLayoutPanel.AutoSize = true;
            this._SaveTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveTableLayoutPanel.ColumnCount = 2;
            this._SaveTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SaveTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SaveTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._SaveTableLayoutPanel.Controls.Add(this._SaveButton, 1, 0);
            this._SaveTableLayoutPanel.Controls.Add(this._RevertButton, 0, 0);
            this._SaveTableLayoutPanel.Enabled = false;
            this._SaveTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SaveTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._SaveTableLayoutPanel.Name = "_SaveTableLayoutPanel";
            this._SaveTableLayoutPanel.RowCount = 1;
            this._SaveTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SaveTableLayoutPanel.Size = new System.Drawing.Size(130, 29);
            this._SaveTableLayoutPanel.TabIndex = 35;
            // 
            // _SaveButton
            // 
            this._SaveButton.AutoSize = true;
            this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveButton.Location = new System.Drawing.Point(76, 3);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(1);
            this._SaveButton.Size = new System.Drawing.Size(60, 25);
            this._SaveButton.TabIndex = 0;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTips.SetToolTip(this._SaveButton, "Save Changes to Database");
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _RevertButton
            // 
            this._RevertButton.AutoSize = true;
            this._RevertButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._RevertButton.Location = new System.Drawing.Point(3, 3);
            this._RevertButton.Name = "_RevertButton";
            this._RevertButton.Padding = new System.Windows.Forms.Padding(1);
            this._RevertButton.Size = new System.Drawing.Size(67, 25);
            this._RevertButton.TabIndex = 1;
            this._RevertButton.Text = "Revert";
            this._RevertButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTips.SetToolTip(this._RevertButton, "Revert/Undo All Changes");
            this._RevertButton.UseVisualStyleBackColor = true;
            this._RevertButton.Click += new System.EventHandler(this._RevertButton_Click);
            // 
            // InterchangeDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(728, 667);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._DetailsTableLayoutPanel);
            this.HideOnClose = true;
            this.Icon = VELVATEC.Roadsoft.Interchange.Properties.Resources.table_icon;
            this.Name = "InterchangeDetailsForm";
            this.Text = "Interchange Details";
            this._DetailsTableLayoutPanel.ResumeLayout(false);
            this._DetailsTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._InterchangeDetailsPropertyGrid)).EndInit();
            this._AllButtonsTableLayoutPanel.ResumeLayout(false);
            this._AllButtonsTableLayoutPanel.PerformLayout();
            this._SaveTableLayoutPanel.ResumeLayout(false);
            this._SaveTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _DetailsTableLayoutPanel;
        private System.Windows.Forms.Label _InterchangeDetailsLabel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _InterchangeDetailsPropertyGrid;
        private System.Windows.Forms.TableLayoutPanel _SaveTableLayoutPanel;
        private System.Windows.Forms.Button _RevertButton;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.ToolTip _ToolTips;
        private System.Windows.Forms.Button _PrintButton;
        private System.Windows.Forms.TableLayoutPanel _AllButtonsTableLayoutPanel;
    }
}
