using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Road
{
	partial class ProjectGridForm
	{
	
		#region Windows Form Designer generated methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectGridForm));
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			_CountLabel = new System.Windows.Forms.Label();
			_LabelHint = new System.Windows.Forms.Label();
			_SelectButton = new System.Windows.Forms.Button();
			_ProjectsDataGridView = new System.Windows.Forms.DataGridView();
			selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			_CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
			_CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			_CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_UnCheckHighlightedProjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_ViewOnMapButton = new System.Windows.Forms.Button();
			_ViewOnMapContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
			_ViewHighlightedOnMapStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_ViewCheckedOnMapStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)_ProjectsDataGridView).BeginInit();
			_CheckContextMenuStrip.SuspendLayout();
			_ViewOnMapContextMenuStrip.SuspendLayout();
			base.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			tableLayoutPanel1.ColumnCount = 4;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanel1.Controls.Add(_CountLabel, 0, 2);
			tableLayoutPanel1.Controls.Add(_LabelHint, 0, 1);
			tableLayoutPanel1.Controls.Add(_SelectButton, 3, 1);
			tableLayoutPanel1.Controls.Add(_ProjectsDataGridView, 0, 0);
			tableLayoutPanel1.Controls.Add(_ViewOnMapButton, 2, 1);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 3;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.Size = new System.Drawing.Size(475, 283);
			tableLayoutPanel1.TabIndex = 41;
			// 
			// _CountLabel
			// 
			_CountLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			_CountLabel.AutoSize = true;
			_CountLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			_CountLabel.Location = new System.Drawing.Point(3, 270);
			_CountLabel.Name = "_CountLabel";
			_CountLabel.Size = new System.Drawing.Size(69, 13);
			_CountLabel.TabIndex = 46;
			_CountLabel.Text = "999 Records";
			// 
			// _LabelHint
			// 
			_LabelHint.AutoSize = true;
			tableLayoutPanel1.SetColumnSpan(_LabelHint, 2);
			_LabelHint.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			_LabelHint.Location = new System.Drawing.Point(3, 244);
			_LabelHint.Name = "_LabelHint";
			_LabelHint.Size = new System.Drawing.Size(258, 26);
			_LabelHint.TabIndex = 45;
			_LabelHint.Text = "Right-click for selection options. Double-click to select.";
			// 
			// _SelectButton
			// 
			_SelectButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			_SelectButton.AutoSize = true;
			_SelectButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			_SelectButton.Location = new System.Drawing.Point(421, 248);
			_SelectButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			_SelectButton.Name = "_SelectButton";
			_SelectButton.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			tableLayoutPanel1.SetRowSpan(_SelectButton, 2);
			_SelectButton.Size = new System.Drawing.Size(51, 29);
			_SelectButton.TabIndex = 43;
			_SelectButton.Text = "Select";
			_SelectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			_SelectButton.UseVisualStyleBackColor = true;
			_SelectButton.Click += new System.EventHandler(_SelectButton_Click);
			// 
			// _ProjectsDataGridView
			// 
			_ProjectsDataGridView.AllowUserToAddRows = false;
			_ProjectsDataGridView.AllowUserToDeleteRows = false;
			_ProjectsDataGridView.AllowUserToResizeRows = false;
			_ProjectsDataGridView.ColumnHeadersHeight = 21;
			_ProjectsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { selectedColumn });
			tableLayoutPanel1.SetColumnSpan(_ProjectsDataGridView, 4);
			_ProjectsDataGridView.ContextMenuStrip = _CheckContextMenuStrip;
			_ProjectsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			_ProjectsDataGridView.Location = new System.Drawing.Point(3, 4);
			_ProjectsDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			_ProjectsDataGridView.Name = "_ProjectsDataGridView";
			_ProjectsDataGridView.RowHeadersVisible = false;
			_ProjectsDataGridView.RowHeadersWidth = 21;
			_ProjectsDataGridView.RowTemplate.Height = 21;
			_ProjectsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			_ProjectsDataGridView.Size = new System.Drawing.Size(469, 236);
			_ProjectsDataGridView.TabIndex = 28;
			_ProjectsDataGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(_ProjectsDataGridView_CellMouseDoubleClick);
			// 
			// selectedColumn
			// 
			selectedColumn.DataPropertyName = "IsSelected";
			selectedColumn.FalseValue = "false";
			selectedColumn.Frozen = true;
			selectedColumn.HeaderText = "";
			selectedColumn.Name = "selectedColumn";
			selectedColumn.TrueValue = "true";
			selectedColumn.Width = 5;
			// 
			// _CheckContextMenuStrip
			// 
			_CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _CheckAllToolStripMenuItem, _UnCheckAllToolStripMenuItem, toolStripSeparator1, _CheckHighlightedToolStripMenuItem, _UnCheckHighlightedProjectsToolStripMenuItem });
			_CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
			_CheckContextMenuStrip.Size = new System.Drawing.Size(220, 98);
			// 
			// _CheckAllToolStripMenuItem
			// 
			_CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
			_CheckAllToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
			_CheckAllToolStripMenuItem.Text = "Check All";
			_CheckAllToolStripMenuItem.Click += new System.EventHandler(_CheckAllToolStripMenuItem_Click);
			// 
			// _UnCheckAllToolStripMenuItem
			// 
			_UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
			_UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
			_UnCheckAllToolStripMenuItem.Text = "UnCheck All";
			_UnCheckAllToolStripMenuItem.Click += new System.EventHandler(_UnCheckAllToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(216, 6);
			// 
			// _CheckHighlightedToolStripMenuItem
			// 
			_CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
			_CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
			_CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Rows";
			_CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(_CheckHighlightedToolStripMenuItem_Click);
			// 
			// _UnCheckHighlightedProjectsToolStripMenuItem
			// 
			_UnCheckHighlightedProjectsToolStripMenuItem.Name = "_UnCheckHighlightedProjectsToolStripMenuItem";
			_UnCheckHighlightedProjectsToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
			_UnCheckHighlightedProjectsToolStripMenuItem.Text = "UnCheck Highlighted Rows";
			_UnCheckHighlightedProjectsToolStripMenuItem.Click += new System.EventHandler(_UnCheckHighlightedProjectsToolStripMenuItem_Click);
			// 
			// _ViewOnMapButton
			// 
			_ViewOnMapButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			_ViewOnMapButton.AutoSize = true;
			_ViewOnMapButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			_ViewOnMapButton.Location = new System.Drawing.Point(283, 248);
			_ViewOnMapButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			_ViewOnMapButton.Name = "_ViewOnMapButton";
			_ViewOnMapButton.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
			tableLayoutPanel1.SetRowSpan(_ViewOnMapButton, 2);
			_ViewOnMapButton.Size = new System.Drawing.Size(132, 29);
			_ViewOnMapButton.TabIndex = 42;
			_ViewOnMapButton.Text = "Apply as Map Selection";
			_ViewOnMapButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			_ViewOnMapButton.UseVisualStyleBackColor = true;
			_ViewOnMapButton.Click += new System.EventHandler(_ViewOnMapButton_Click);
			// 
			// _ViewOnMapContextMenuStrip
			// 
			_ViewOnMapContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { _ViewHighlightedOnMapStripMenuItem, _ViewCheckedOnMapStripMenuItem });
			_ViewOnMapContextMenuStrip.Name = "_ViewOnMapContextMenuStrip";
			_ViewOnMapContextMenuStrip.Size = new System.Drawing.Size(206, 48);
			// 
			// _ViewHighlightedOnMapStripMenuItem
			// 
			_ViewHighlightedOnMapStripMenuItem.Name = "_ViewHighlightedOnMapStripMenuItem";
			_ViewHighlightedOnMapStripMenuItem.Size = new System.Drawing.Size(205, 22);
			_ViewHighlightedOnMapStripMenuItem.Text = "Apply Highlighted Project";
			_ViewHighlightedOnMapStripMenuItem.Click += new System.EventHandler(_ViewSelectedOnMapButton_Click);
			// 
			// _ViewCheckedOnMapStripMenuItem
			// 
			_ViewCheckedOnMapStripMenuItem.Name = "_ViewCheckedOnMapStripMenuItem";
			_ViewCheckedOnMapStripMenuItem.Size = new System.Drawing.Size(205, 22);
			_ViewCheckedOnMapStripMenuItem.Text = "Apply Checked Projects";
			_ViewCheckedOnMapStripMenuItem.Click += new System.EventHandler(_ViewMultipleOnMapButton_Click);
			// 
			// ProjectGridForm
			// 
			base.AutoHidePortion = 0.9D;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			ClientSize = new System.Drawing.Size(475, 283);
			base.CloseButton = false;
			base.CloseButtonVisible = false;
			base.Controls.Add(tableLayoutPanel1);
			base.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			base.MinimizeBox = false;
			base.Name = "ProjectGridForm";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			TabText = "Projects";
			Text = "Projects";
			base.Load += new System.EventHandler(Form_Load);
			base.Shown += new System.EventHandler(Form_Shown);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)_ProjectsDataGridView).EndInit();
			_CheckContextMenuStrip.ResumeLayout(false);
			_ViewOnMapContextMenuStrip.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion

		#region Data Members
		protected VELVATEC.Roadsoft.Core.ViewManager _ViewManager;
		protected VELVATEC.Roadsoft.Core.RSMapLayer _RoadLayer;

		private System.Data.DataView _ProjectDataView;
		private bool _IsLoaded;
		private bool _SegsFilteredOut;
		private ProjectSearchMode _FormMode;
        private string _RowFilter;
		#endregion

        private TableLayoutPanel tableLayoutPanel1;
        private Label _CountLabel;
        private Label _LabelHint;
        private Button _SelectButton;
        private DataGridView _ProjectsDataGridView;
        private DataGridViewCheckBoxColumn selectedColumn;
        private Button _ViewOnMapButton;
        private ContextMenuStrip _CheckContextMenuStrip;
        private ContextMenuStrip _ViewOnMapContextMenuStrip;
        private ToolStripMenuItem _CheckAllToolStripMenuItem;
        private ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private ToolStripMenuItem _UnCheckHighlightedProjectsToolStripMenuItem;
        private ToolStripMenuItem _ViewHighlightedOnMapStripMenuItem;
        private ToolStripMenuItem _ViewCheckedOnMapStripMenuItem;
        private System.ComponentModel.IContainer components;
    }
}
