using System.Windows.Forms;
using DALRINOR.WinForms.Controls;
namespace VELVATEC.Roadsoft.Road
{
	public partial class StrategyManagerForm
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

		private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
		private System.Windows.Forms.DataGridView _StrategyListDataGridView;
		private System.Windows.Forms.Panel _DividerPanel;
		private C1.Win.C1SuperTooltip.C1SuperTooltip _C1SuperTooltip;
		private DALRINOR.WinForms.Controls.SearchTextBox _SearchTextBox;
		private Label label1;
		private ComboBox _SearchCombo;
		private Label Hint_Label;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private ToolStrip _ToolStrip;
		private ToolStripButton _NewStrategyButton;
		private ToolStripButton _OpenStrategyButton;
		private ToolStripButton _DeleteStrategyButton;
		private DataGridViewTextBoxColumn StrategyName;
		private DataGridViewCheckBoxColumn Optimized;
		private DataGridViewTextBoxColumn FilterName;
		private DataGridViewTextBoxColumn BaseYear;
		private DataGridViewTextBoxColumn DateRun;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrategyManagerForm));
			this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._ToolStrip = new System.Windows.Forms.ToolStrip();
			this._NewStrategyButton = new System.Windows.Forms.ToolStripButton();
			this._OpenStrategyButton = new System.Windows.Forms.ToolStripButton();
			this._DeleteStrategyButton = new System.Windows.Forms.ToolStripButton();
			this._StrategyListDataGridView = new System.Windows.Forms.DataGridView();
			this.StrategyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Optimized = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.FilterName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BaseYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DateRun = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._SearchCombo = new System.Windows.Forms.ComboBox();
			this.Hint_Label = new System.Windows.Forms.Label();
			this._C1SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._tableLayoutPanel.SuspendLayout();
			this._ToolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._StrategyListDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// _tableLayoutPanel
			// 
			this._tableLayoutPanel.ColumnCount = 5;
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableLayoutPanel.Controls.Add(this._ToolStrip, 0, 0);
			this._tableLayoutPanel.Controls.Add(this._StrategyListDataGridView, 0, 4);
			this._tableLayoutPanel.Controls.Add(this._DividerPanel, 0, 1);
			this._tableLayoutPanel.Controls.Add(this._SearchTextBox, 3, 2);
			this._tableLayoutPanel.Controls.Add(this.label1, 0, 2);
			this._tableLayoutPanel.Controls.Add(this._SearchCombo, 1, 2);
			this._tableLayoutPanel.Controls.Add(this.Hint_Label, 4, 0);
			this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._tableLayoutPanel.Name = "_tableLayoutPanel";
			this._tableLayoutPanel.RowCount = 5;
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._tableLayoutPanel.Size = new System.Drawing.Size(931, 422);
			this._tableLayoutPanel.TabIndex = 1;
			// 
			// _ToolStrip
			// 
			this._tableLayoutPanel.SetColumnSpan(this._ToolStrip, 3);
			this._ToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this._ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._NewStrategyButton,
            this._OpenStrategyButton,
            this._DeleteStrategyButton});
			this._ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this._ToolStrip.Location = new System.Drawing.Point(0, 0);
			this._ToolStrip.Name = "_ToolStrip";
			this._ToolStrip.Padding = new System.Windows.Forms.Padding(2);
			this._ToolStrip.Size = new System.Drawing.Size(137, 30);
			this._ToolStrip.TabIndex = 17;
			// 
			// _NewStrategyButton
			// 
			this._NewStrategyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._NewStrategyButton.Margin = new System.Windows.Forms.Padding(2);
			this._NewStrategyButton.Name = "_NewStrategyButton";
			this._NewStrategyButton.Size = new System.Drawing.Size(35, 22);
			this._NewStrategyButton.Text = "New";
			this._NewStrategyButton.ToolTipText = "Add new strategy";
			this._NewStrategyButton.Click += new System.EventHandler(this._AddStrategyButton_Click);
			// 
			// _OpenStrategyButton
			// 
			this._OpenStrategyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._OpenStrategyButton.Margin = new System.Windows.Forms.Padding(2);
			this._OpenStrategyButton.Name = "_OpenStrategyButton";
			this._OpenStrategyButton.Size = new System.Drawing.Size(40, 22);
			this._OpenStrategyButton.Text = "Open";
			this._OpenStrategyButton.ToolTipText = "Open selected strategy";
			this._OpenStrategyButton.Click += new System.EventHandler(this._LoadStrategyButton_Click);
			// 
			// _DeleteStrategyButton
			// 
			this._DeleteStrategyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._DeleteStrategyButton.Name = "_DeleteStrategyButton";
			this._DeleteStrategyButton.Padding = new System.Windows.Forms.Padding(2);
			this._DeleteStrategyButton.Size = new System.Drawing.Size(48, 23);
			this._DeleteStrategyButton.Text = "Delete";
			this._DeleteStrategyButton.ToolTipText = "Delete selected strategy";
			this._DeleteStrategyButton.Click += new System.EventHandler(this._DeleteStrategyButton_Click);
			// 
			// _StrategyListDataGridView
			// 
			this._StrategyListDataGridView.AllowUserToAddRows = false;
			this._StrategyListDataGridView.AllowUserToDeleteRows = false;
			this._StrategyListDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this._StrategyListDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this._StrategyListDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._StrategyListDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.StrategyName,
            this.Optimized,
            this.FilterName,
            this.BaseYear,
            this.DateRun});
			this._tableLayoutPanel.SetColumnSpan(this._StrategyListDataGridView, 5);
			this._StrategyListDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._StrategyListDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this._StrategyListDataGridView.Location = new System.Drawing.Point(3, 70);
			this._StrategyListDataGridView.MultiSelect = false;
			this._StrategyListDataGridView.Name = "_StrategyListDataGridView";
			this._StrategyListDataGridView.ReadOnly = true;
			this._StrategyListDataGridView.RowHeadersVisible = false;
			this._StrategyListDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._StrategyListDataGridView.Size = new System.Drawing.Size(929, 349);
			this._StrategyListDataGridView.TabIndex = 10;
			this._C1SuperTooltip.SetToolTip(this._StrategyListDataGridView, "Highlight a row to open or delete the strategy. Or double-click to open.");
			this._StrategyListDataGridView.DoubleClick += new System.EventHandler(this._LoadStrategyButton_Click);
			// 
			// StrategyName
			// 
			this.StrategyName.DataPropertyName = "StrategyName";
			this.StrategyName.HeaderText = "Strategy Name";
			this.StrategyName.Name = "StrategyName";
			this.StrategyName.ReadOnly = true;
			this.StrategyName.ToolTipText = "The name of the saved strategy.";
			this.StrategyName.Width = 102;
			// 
			// Optimized
			// 
			this.Optimized.DataPropertyName = "Optimized";
			this.Optimized.HeaderText = "Opt";
			this.Optimized.Name = "Optimized";
			this.Optimized.ReadOnly = true;
			this.Optimized.ToolTipText = "Indicates an optimized strategy.";
			this.Optimized.Width = 30;
			// 
			// FilterName
			// 
			this.FilterName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.FilterName.DataPropertyName = "FilterName";
			this.FilterName.HeaderText = "Filter Name";
			this.FilterName.Name = "FilterName";
			this.FilterName.ReadOnly = true;
			this.FilterName.ToolTipText = "The filter the strategy applies to.";
			// 
			// BaseYear
			// 
			this.BaseYear.DataPropertyName = "BaseYear";
			this.BaseYear.HeaderText = "Base Year";
			this.BaseYear.Name = "BaseYear";
			this.BaseYear.ReadOnly = true;
			this.BaseYear.ToolTipText = "Starting year of the strategy.";
			this.BaseYear.Width = 81;
			// 
			// DateRun
			// 
			this.DateRun.DataPropertyName = "DateRun";
			this.DateRun.HeaderText = "Date Run";
			this.DateRun.Name = "DateRun";
			this.DateRun.ReadOnly = true;
			this.DateRun.ToolTipText = "The date the strategy was last updated.";
			this.DateRun.Width = 78;
			// 
			// _DividerPanel
			// 
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._tableLayoutPanel.SetColumnSpan(this._DividerPanel, 5);
			this._DividerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._DividerPanel.Location = new System.Drawing.Point(3, 33);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(929, 4);
			this._DividerPanel.TabIndex = 0;
			// 
			// _SearchTextBox
			// 
			this._SearchTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._SearchTextBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._tableLayoutPanel.SetColumnSpan(this._SearchTextBox, 2);
			this._SearchTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SearchTextBox.Location = new System.Drawing.Point(216, 43);
			this._SearchTextBox.Name = "_SearchTextBox";
			this._SearchTextBox.SearchPrompt = "Strategy search: Enter text to search for in the \"Search By:\" column...";
			this._SearchTextBox.Size = new System.Drawing.Size(716, 21);
			this._SearchTextBox.TabIndex = 13;
			this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 47);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 13);
			this.label1.TabIndex = 14;
			this.label1.Text = "Search By:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _SearchCombo
			// 
			this._SearchCombo.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._tableLayoutPanel.SetColumnSpan(this._SearchCombo, 2);
			this._SearchCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._SearchCombo.FormattingEnabled = true;
			this._SearchCombo.Location = new System.Drawing.Point(68, 43);
			this._SearchCombo.Name = "_SearchCombo";
			this._SearchCombo.Size = new System.Drawing.Size(142, 21);
			this._SearchCombo.TabIndex = 15;
			this._C1SuperTooltip.SetToolTip(this._SearchCombo, "The column to search.");
			this._SearchCombo.SelectedIndexChanged += new System.EventHandler(this._SearchCombo_SelectedIndexChanged);
			// 
			// Hint_Label
			// 
			this.Hint_Label.AutoSize = true;
			this.Hint_Label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Hint_Label.Location = new System.Drawing.Point(286, 0);
			this.Hint_Label.Name = "Hint_Label";
			this.Hint_Label.Size = new System.Drawing.Size(646, 30);
			this.Hint_Label.TabIndex = 16;
			this.Hint_Label.Text = "To view or edit a saved strategy, select it in the list and click Open.\r\nClick th" +
    "e New button to start a new strategy,";
			this.Hint_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _C1SuperTooltip
			// 
			this._C1SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
			this._C1SuperTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dataGridViewTextBoxColumn1.DataPropertyName = "StrategyName";
			this.dataGridViewTextBoxColumn1.HeaderText = "Strategy Name";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ToolTipText = "THe name of the saved strategy.";
			this.dataGridViewTextBoxColumn1.Width = 275;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dataGridViewTextBoxColumn2.DataPropertyName = "FilterName";
			this.dataGridViewTextBoxColumn2.HeaderText = "Filter Name";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ToolTipText = "The filter the strategy applies to.";
			this.dataGridViewTextBoxColumn2.Width = 250;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.dataGridViewTextBoxColumn3.DataPropertyName = "BaseYear";
			this.dataGridViewTextBoxColumn3.HeaderText = "Base Year";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ToolTipText = "Starting year of the strategy.";
			this.dataGridViewTextBoxColumn3.Width = 60;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn4.DataPropertyName = "DateRun";
			this.dataGridViewTextBoxColumn4.HeaderText = "Date Run";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ToolTipText = "The date the strategy was last updated.";
			// 
			// StrategyManagerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(931, 422);
			this.Controls.Add(this._tableLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "StrategyManagerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Strategy";
			this.Load += new System.EventHandler(this._StrategyManagerForm_Load);
			this._tableLayoutPanel.ResumeLayout(false);
			this._tableLayoutPanel.PerformLayout();
			this._ToolStrip.ResumeLayout(false);
			this._ToolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._StrategyListDataGridView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
