using System.Drawing;
using System.Windows.Forms;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.Road
{
	partial class PlannerGridFieldsForm
	{
		/// <summary> Required designer variable. </summary>
		private System.ComponentModel.IContainer components = null;
		private TableLayoutPanel _FilterTableLayoutPanel;
		private DataGridView _FieldsDataGridView;
		private SearchTextBox _SearchTextBox;
		private Button _CancelButton;
		private Button _SaveButton;
		private ContextMenuStrip _CheckContextMenuStrip;
		private ToolStripMenuItem _CheckAllToolStripMenuItem;
		private ToolStripMenuItem _UnCheckAllToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
		private ToolStripMenuItem _UnCheckHighlightedSupportsToolStripMenuItem;

		/// <summary> Clean up any resources being used. </summary>
		/////////////////////////////////////////////////////////////////////////
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlannerGridFieldsForm));
			this._FilterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._SaveButton = new System.Windows.Forms.Button();
			this._FieldsDataGridView = new System.Windows.Forms.DataGridView();
			this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
			this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._UnCheckHighlightedSupportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._FilterTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._FieldsDataGridView)).BeginInit();
			this._CheckContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _FilterTableLayoutPanel
			// 
			this._FilterTableLayoutPanel.ColumnCount = 2;
			this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this._FilterTableLayoutPanel.Controls.Add(this._CancelButton, 1, 2);
			this._FilterTableLayoutPanel.Controls.Add(this._SaveButton, 0, 2);
			this._FilterTableLayoutPanel.Controls.Add(this._FieldsDataGridView, 0, 1);
			this._FilterTableLayoutPanel.Controls.Add(this._SearchTextBox, 0, 0);
			this._FilterTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FilterTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._FilterTableLayoutPanel.Name = "_FilterTableLayoutPanel";
			this._FilterTableLayoutPanel.RowCount = 3;
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this._FilterTableLayoutPanel.Size = new System.Drawing.Size(447, 690);
			this._FilterTableLayoutPanel.TabIndex = 2;
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(369, 660);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = new System.Drawing.Size(75, 27);
			this._CancelButton.TabIndex = 44;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _SaveButton
			// 
			this._SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._SaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._SaveButton.Location = new System.Drawing.Point(288, 660);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Size = new System.Drawing.Size(75, 27);
			this._SaveButton.TabIndex = 45;
			this._SaveButton.Text = "Save";
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			// 
			// _FieldsDataGridView
			// 
			this._FieldsDataGridView.AllowDrop = true;
			this._FieldsDataGridView.AllowUserToAddRows = false;
			this._FieldsDataGridView.AllowUserToDeleteRows = false;
			this._FieldsDataGridView.AllowUserToResizeRows = false;
			this._FieldsDataGridView.ColumnHeadersHeight = 21;
			this._FieldsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this._FilterTableLayoutPanel.SetColumnSpan(this._FieldsDataGridView, 2);
			this._FieldsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FieldsDataGridView.EnableHeadersVisualStyles = false;
			this._FieldsDataGridView.Location = new System.Drawing.Point(3, 31);
			this._FieldsDataGridView.Name = "_FieldsDataGridView";
			this._FieldsDataGridView.RowHeadersVisible = false;
			this._FieldsDataGridView.RowHeadersWidth = 21;
			this._FieldsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this._FieldsDataGridView.RowTemplate.Height = 21;
			this._FieldsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._FieldsDataGridView.Size = new System.Drawing.Size(441, 623);
			this._FieldsDataGridView.TabIndex = 43;
			this._FieldsDataGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this._FieldsDataGridView_DragDrop);
			this._FieldsDataGridView.DragOver += new System.Windows.Forms.DragEventHandler(this._FieldsDataGridView_DragOver);
			this._FieldsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseClick);
			this._FieldsDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseDown);
			this._FieldsDataGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseMove);
			// 
			// _SearchTextBox
			// 
			this._SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._FilterTableLayoutPanel.SetColumnSpan(this._SearchTextBox, 2);
			this._SearchTextBox.Location = new System.Drawing.Point(3, 4);
			this._SearchTextBox.Name = "_SearchTextBox";
			this._SearchTextBox.SearchPrompt = "Search column list";
			this._SearchTextBox.Size = new System.Drawing.Size(441, 20);
			this._SearchTextBox.TabIndex = 42;
			this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
			// 
			// _CheckContextMenuStrip
			// 
			this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedSupportsToolStripMenuItem});
			this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
			this._CheckContextMenuStrip.Size = new System.Drawing.Size(222, 98);
			this._CheckContextMenuStrip.MouseClick += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseClick);
			this._CheckContextMenuStrip.MouseDown += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseDown);
			this._CheckContextMenuStrip.MouseMove += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseMove);
			// 
			// _CheckAllToolStripMenuItem
			// 
			this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
			this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
			this._CheckAllToolStripMenuItem.Text = "Check All";
			this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
			// 
			// _UnCheckAllToolStripMenuItem
			// 
			this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
			this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
			this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
			this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(218, 6);
			// 
			// _CheckHighlightedToolStripMenuItem
			// 
			this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
			this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
			this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Fields";
			this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
			// 
			// _UnCheckHighlightedSupportsToolStripMenuItem
			// 
			this._UnCheckHighlightedSupportsToolStripMenuItem.Name = "_UnCheckHighlightedSupportsToolStripMenuItem";
			this._UnCheckHighlightedSupportsToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
			this._UnCheckHighlightedSupportsToolStripMenuItem.Text = "UnCheck Highlighted Fields";
			this._UnCheckHighlightedSupportsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedSupportsToolStripMenuItem_Click);
			// 
			// PlannerGridFieldsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(447, 690);
			this.Controls.Add(this._FilterTableLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "PlannerGridFieldsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Planner Segment Grid Fields";
			this._FilterTableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._FieldsDataGridView)).EndInit();
			this._CheckContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
