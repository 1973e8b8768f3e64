namespace VELVATEC.Roadsoft.Road.Forms
{
    partial class CompareStrategySelectionControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._ComparisonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._FirstSelectionLabel = new System.Windows.Forms.Label();
            this._FirstSelectionFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._AdditionaSelectionsLabel = new System.Windows.Forms.Label();
            this._AdditionalSelectionTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._AdditionalSelectionsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._AdditionalSelectionContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._Select_ContextButton = new System.Windows.Forms.ToolStripMenuItem();
            this._Deselect_ContextButton = new System.Windows.Forms.ToolStripMenuItem();
            this._PrimaryDisplayFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._BreakerBar = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanelSearch = new System.Windows.Forms.TableLayoutPanel();
            this._FirstSelectionSearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
            this._SearchCombo = new System.Windows.Forms.ComboBox();
            this._SearchLabel = new System.Windows.Forms.Label();
            this._ComparisonTableLayoutPanel.SuspendLayout();
            this._AdditionalSelectionTableLayoutPanel.SuspendLayout();
            this._AdditionalSelectionContextMenuStrip.SuspendLayout();
            this._TableLayoutPanelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ComparisonTableLayoutPanel
            // 
            this._ComparisonTableLayoutPanel.AllowDrop = true;
            this._ComparisonTableLayoutPanel.ColumnCount = 3;
            this._ComparisonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ComparisonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this._ComparisonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ComparisonTableLayoutPanel.Controls.Add(this._FirstSelectionLabel, 0, 1);
            this._ComparisonTableLayoutPanel.Controls.Add(this._FirstSelectionFlowLayoutPanel, 0, 2);
            this._ComparisonTableLayoutPanel.Controls.Add(this._AdditionaSelectionsLabel, 2, 1);
            this._ComparisonTableLayoutPanel.Controls.Add(this._AdditionalSelectionTableLayoutPanel, 2, 2);
            this._ComparisonTableLayoutPanel.Controls.Add(this._TableLayoutPanelSearch, 0, 0);
            this._ComparisonTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ComparisonTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._ComparisonTableLayoutPanel.Name = "_ComparisonTableLayoutPanel";
            this._ComparisonTableLayoutPanel.RowCount = 3;
            this._ComparisonTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ComparisonTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ComparisonTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ComparisonTableLayoutPanel.Size = new System.Drawing.Size(769, 713);
            this._ComparisonTableLayoutPanel.TabIndex = 3;
            // 
            // _FirstSelectionLabel
            // 
            this._FirstSelectionLabel.AutoSize = true;
            this._FirstSelectionLabel.Location = new System.Drawing.Point(1, 32);
            this._FirstSelectionLabel.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
            this._FirstSelectionLabel.Name = "_FirstSelectionLabel";
            this._FirstSelectionLabel.Size = new System.Drawing.Size(82, 13);
            this._FirstSelectionLabel.TabIndex = 0;
            this._FirstSelectionLabel.Text = "Select Strategy:";
            // 
            // _FirstSelectionFlowLayoutPanel
            // 
            this._FirstSelectionFlowLayoutPanel.AutoScroll = true;
            this._FirstSelectionFlowLayoutPanel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this._FirstSelectionFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FirstSelectionFlowLayoutPanel.Location = new System.Drawing.Point(3, 49);
            this._FirstSelectionFlowLayoutPanel.Name = "_FirstSelectionFlowLayoutPanel";
            this._FirstSelectionFlowLayoutPanel.Size = new System.Drawing.Size(375, 661);
            this._FirstSelectionFlowLayoutPanel.TabIndex = 2;
            // 
            // _AdditionaSelectionsLabel
            // 
            this._AdditionaSelectionsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._AdditionaSelectionsLabel.AutoSize = true;
            this._AdditionaSelectionsLabel.Location = new System.Drawing.Point(389, 32);
            this._AdditionaSelectionsLabel.Margin = new System.Windows.Forms.Padding(1, 3, 1, 1);
            this._AdditionaSelectionsLabel.Name = "_AdditionaSelectionsLabel";
            this._AdditionaSelectionsLabel.Size = new System.Drawing.Size(148, 13);
            this._AdditionaSelectionsLabel.TabIndex = 1;
            this._AdditionaSelectionsLabel.Text = "Select Comparison Strategies:";
            // 
            // _AdditionalSelectionTableLayoutPanel
            // 
            this._AdditionalSelectionTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._AdditionalSelectionTableLayoutPanel.ColumnCount = 1;
            this._AdditionalSelectionTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._AdditionalSelectionTableLayoutPanel.Controls.Add(this._AdditionalSelectionsFlowLayoutPanel, 0, 2);
            this._AdditionalSelectionTableLayoutPanel.Controls.Add(this._PrimaryDisplayFlowLayoutPanel, 0, 0);
            this._AdditionalSelectionTableLayoutPanel.Controls.Add(this._BreakerBar, 0, 1);
            this._AdditionalSelectionTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AdditionalSelectionTableLayoutPanel.Location = new System.Drawing.Point(388, 46);
            this._AdditionalSelectionTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._AdditionalSelectionTableLayoutPanel.Name = "_AdditionalSelectionTableLayoutPanel";
            this._AdditionalSelectionTableLayoutPanel.RowCount = 3;
            this._AdditionalSelectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AdditionalSelectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AdditionalSelectionTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._AdditionalSelectionTableLayoutPanel.Size = new System.Drawing.Size(381, 667);
            this._AdditionalSelectionTableLayoutPanel.TabIndex = 0;
            // 
            // _AdditionalSelectionsFlowLayoutPanel
            // 
            this._AdditionalSelectionsFlowLayoutPanel.AutoScroll = true;
            this._AdditionalSelectionsFlowLayoutPanel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this._AdditionalSelectionsFlowLayoutPanel.ContextMenuStrip = this._AdditionalSelectionContextMenuStrip;
            this._AdditionalSelectionsFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AdditionalSelectionsFlowLayoutPanel.Location = new System.Drawing.Point(3, 52);
            this._AdditionalSelectionsFlowLayoutPanel.Name = "_AdditionalSelectionsFlowLayoutPanel";
            this._AdditionalSelectionsFlowLayoutPanel.Size = new System.Drawing.Size(375, 612);
            this._AdditionalSelectionsFlowLayoutPanel.TabIndex = 0;
            // 
            // _AdditionalSelectionContextMenuStrip
            // 
            this._AdditionalSelectionContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Select_ContextButton,
            this._Deselect_ContextButton});
            this._AdditionalSelectionContextMenuStrip.Name = "_AdditionalSelectionContextMenuStrip";
            this._AdditionalSelectionContextMenuStrip.Size = new System.Drawing.Size(136, 48);
            // 
            // _Select_ContextButton
            // 
            this._Select_ContextButton.Name = "_Select_ContextButton";
            this._Select_ContextButton.Size = new System.Drawing.Size(135, 22);
            this._Select_ContextButton.Text = "Select All";
            this._Select_ContextButton.Click += new System.EventHandler(this._Select_ContextButton_Click);
            // 
            // _Deselect_ContextButton
            // 
            this._Deselect_ContextButton.Name = "_Deselect_ContextButton";
            this._Deselect_ContextButton.Size = new System.Drawing.Size(135, 22);
            this._Deselect_ContextButton.Text = "Deselect All";
            this._Deselect_ContextButton.Click += new System.EventHandler(this._Deselect_ContextButton_Click);
            // 
            // _PrimaryDisplayFlowLayoutPanel
            // 
            this._PrimaryDisplayFlowLayoutPanel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this._PrimaryDisplayFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PrimaryDisplayFlowLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this._PrimaryDisplayFlowLayoutPanel.Name = "_PrimaryDisplayFlowLayoutPanel";
            this._PrimaryDisplayFlowLayoutPanel.Size = new System.Drawing.Size(375, 40);
            this._PrimaryDisplayFlowLayoutPanel.TabIndex = 1;
            // 
            // _BreakerBar
            // 
            this._BreakerBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._BreakerBar.BackColor = System.Drawing.SystemColors.ControlDark;
            this._BreakerBar.ColumnCount = 2;
            this._BreakerBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._BreakerBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._BreakerBar.Location = new System.Drawing.Point(3, 46);
            this._BreakerBar.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this._BreakerBar.Name = "_BreakerBar";
            this._BreakerBar.RowCount = 2;
            this._BreakerBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._BreakerBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._BreakerBar.Size = new System.Drawing.Size(378, 3);
            this._BreakerBar.TabIndex = 2;
            // 
            // _TableLayoutPanelSearch
            // 
            this._TableLayoutPanelSearch.AutoSize = true;
            this._TableLayoutPanelSearch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelSearch.ColumnCount = 3;
            this._ComparisonTableLayoutPanel.SetColumnSpan(this._TableLayoutPanelSearch, 3);
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelSearch.Controls.Add(this._FirstSelectionSearchTextBox, 2, 0);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchCombo, 1, 0);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchLabel, 0, 0);
            this._TableLayoutPanelSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelSearch.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelSearch.Name = "_TableLayoutPanelSearch";
            this._TableLayoutPanelSearch.RowCount = 1;
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanelSearch.Size = new System.Drawing.Size(763, 23);
            this._TableLayoutPanelSearch.TabIndex = 8;
            // 
            // _FirstSelectionSearchTextBox
            // 
            this._FirstSelectionSearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._FirstSelectionSearchTextBox.AutoSize = true;
            this._FirstSelectionSearchTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._FirstSelectionSearchTextBox.Location = new System.Drawing.Point(164, 1);
            this._FirstSelectionSearchTextBox.Margin = new System.Windows.Forms.Padding(1);
            this._FirstSelectionSearchTextBox.Name = "_FirstSelectionSearchTextBox";
            this._FirstSelectionSearchTextBox.Padding = new System.Windows.Forms.Padding(2);
            this._FirstSelectionSearchTextBox.Size = new System.Drawing.Size(598, 19);
            this._FirstSelectionSearchTextBox.TabIndex = 6;
            this._FirstSelectionSearchTextBox.Search += new System.EventHandler(this._FirstSelectionSearchTextBox_Search);
            // 
            // _SearchCombo
            // 
            this._SearchCombo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SearchCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SearchCombo.FormattingEnabled = true;
            this._SearchCombo.Location = new System.Drawing.Point(62, 1);
            this._SearchCombo.Margin = new System.Windows.Forms.Padding(1);
            this._SearchCombo.Name = "_SearchCombo";
            this._SearchCombo.Size = new System.Drawing.Size(100, 21);
            this._SearchCombo.TabIndex = 16;
            // 
            // _SearchLabel
            // 
            this._SearchLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SearchLabel.AutoSize = true;
            this._SearchLabel.Location = new System.Drawing.Point(1, 5);
            this._SearchLabel.Margin = new System.Windows.Forms.Padding(1);
            this._SearchLabel.Name = "_SearchLabel";
            this._SearchLabel.Size = new System.Drawing.Size(59, 13);
            this._SearchLabel.TabIndex = 17;
            this._SearchLabel.Text = "Search By:";
            this._SearchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CompareStrategySelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ComparisonTableLayoutPanel);
            this.Name = "CompareStrategySelectionControl";
            this.Size = new System.Drawing.Size(769, 713);
            this._ComparisonTableLayoutPanel.ResumeLayout(false);
            this._ComparisonTableLayoutPanel.PerformLayout();
            this._AdditionalSelectionTableLayoutPanel.ResumeLayout(false);
            this._AdditionalSelectionContextMenuStrip.ResumeLayout(false);
            this._TableLayoutPanelSearch.ResumeLayout(false);
            this._TableLayoutPanelSearch.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _ComparisonTableLayoutPanel;
        private System.Windows.Forms.Label _AdditionaSelectionsLabel;
        private System.Windows.Forms.Label _FirstSelectionLabel;
        private System.Windows.Forms.FlowLayoutPanel _FirstSelectionFlowLayoutPanel;
        private DALRINOR.WinForms.Controls.SearchTextBox _FirstSelectionSearchTextBox;
        private System.Windows.Forms.ContextMenuStrip _AdditionalSelectionContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _Deselect_ContextButton;
        private System.Windows.Forms.ToolStripMenuItem _Select_ContextButton;
        private System.Windows.Forms.ComboBox _SearchCombo;
        private System.Windows.Forms.Label _SearchLabel;
        private System.Windows.Forms.FlowLayoutPanel _AdditionalSelectionsFlowLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _AdditionalSelectionTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _BreakerBar;
        private System.Windows.Forms.FlowLayoutPanel _PrimaryDisplayFlowLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelSearch;
    }
}
