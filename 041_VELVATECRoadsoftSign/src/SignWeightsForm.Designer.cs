namespace VELVATEC.Roadsoft.Sign
{
	partial class SignWeightsForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignWeightsForm));
			this._WeightsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._WeightsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._SaveButton = new System.Windows.Forms.Button();
			this._DefaultsButton = new System.Windows.Forms.Button();
			this._WeightsTabControl = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this._PropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this._PropertyGrid_Obstruct = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this._PropertyGrid_Category = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._WeightsTableLayoutPanel.SuspendLayout();
			this._WeightsFlowLayoutPanel.SuspendLayout();
			this._WeightsTabControl.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).BeginInit();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_Obstruct)).BeginInit();
			this.tabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_Category)).BeginInit();
			this.SuspendLayout();
			// 
			// _WeightsTableLayoutPanel
			// 
			this._WeightsTableLayoutPanel.ColumnCount = 1;
			this._WeightsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._WeightsTableLayoutPanel.Controls.Add(this._WeightsFlowLayoutPanel, 0, 1);
			this._WeightsTableLayoutPanel.Controls.Add(this._WeightsTabControl, 0, 0);
			this._WeightsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._WeightsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._WeightsTableLayoutPanel.Name = "_WeightsTableLayoutPanel";
			this._WeightsTableLayoutPanel.RowCount = 2;
			this._WeightsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._WeightsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._WeightsTableLayoutPanel.Size = new System.Drawing.Size(292, 293);
			this._WeightsTableLayoutPanel.TabIndex = 0;
			// 
			// _WeightsFlowLayoutPanel
			// 
			this._WeightsFlowLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._WeightsFlowLayoutPanel.AutoSize = true;
			this._WeightsFlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._WeightsFlowLayoutPanel.Controls.Add(this._CancelButton);
			this._WeightsFlowLayoutPanel.Controls.Add(this._SaveButton);
			this._WeightsFlowLayoutPanel.Controls.Add(this._DefaultsButton);
			this._WeightsFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._WeightsFlowLayoutPanel.Location = new System.Drawing.Point(32, 257);
			this._WeightsFlowLayoutPanel.Name = "_WeightsFlowLayoutPanel";
			this._WeightsFlowLayoutPanel.Size = new System.Drawing.Size(257, 33);
			this._WeightsFlowLayoutPanel.TabIndex = 0;
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._CancelButton.Location = new System.Drawing.Point(184, 3);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
			this._CancelButton.Size = new System.Drawing.Size(70, 27);
			this._CancelButton.TabIndex = 2;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler(this._Cancel_Click);
			// 
			// _SaveButton
			// 
			this._SaveButton.AutoSize = true;
			this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SaveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._SaveButton.Location = new System.Drawing.Point(116, 3);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Padding = new System.Windows.Forms.Padding(2);
			this._SaveButton.Size = new System.Drawing.Size(62, 27);
			this._SaveButton.TabIndex = 1;
			this._SaveButton.Text = "Save";
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler(this._Save_Click);
			// 
			// _DefaultsButton
			// 
			this._DefaultsButton.AutoSize = true;
			this._DefaultsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._DefaultsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._DefaultsButton.Location = new System.Drawing.Point(3, 3);
			this._DefaultsButton.Name = "_DefaultsButton";
			this._DefaultsButton.Padding = new System.Windows.Forms.Padding(2);
			this._DefaultsButton.Size = new System.Drawing.Size(107, 27);
			this._DefaultsButton.TabIndex = 3;
			this._DefaultsButton.Text = "Set to Defaults";
			this._DefaultsButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._DefaultsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._DefaultsButton.UseVisualStyleBackColor = true;
			this._DefaultsButton.Click += new System.EventHandler(this._Defaults_Click);
			// 
			// _WeightsTabControl
			// 
			this._WeightsTabControl.Controls.Add(this.tabPage1);
			this._WeightsTabControl.Controls.Add(this.tabPage2);
			this._WeightsTabControl.Controls.Add(this.tabPage3);
			this._WeightsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._WeightsTabControl.Location = new System.Drawing.Point(3, 3);
			this._WeightsTabControl.Name = "_WeightsTabControl";
			this._WeightsTabControl.SelectedIndex = 0;
			this._WeightsTabControl.Size = new System.Drawing.Size(286, 248);
			this._WeightsTabControl.TabIndex = 1;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this._PropertyGrid);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(278, 222);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Condition";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// _PropertyGrid
			// 
			this._PropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PropertyGrid.GridColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._PropertyGrid.Location = new System.Drawing.Point(3, 3);
			this._PropertyGrid.Name = "_PropertyGrid";
			this._PropertyGrid.SelectedNotFocusedBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._PropertyGrid.Size = new System.Drawing.Size(272, 216);
			this._PropertyGrid.TabIndex = 0;
			this._PropertyGrid.Text = "_PropertyGrid";
			this._PropertyGrid.ToolTipMode = ((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.Label | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.Value)));
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this._PropertyGrid_Obstruct);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(288, 370);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Obstruction";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// _PropertyGrid_Obstruct
			// 
			this._PropertyGrid_Obstruct.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._PropertyGrid_Obstruct.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PropertyGrid_Obstruct.GridColor = System.Drawing.Color.PaleTurquoise;
			this._PropertyGrid_Obstruct.Location = new System.Drawing.Point(3, 3);
			this._PropertyGrid_Obstruct.Name = "_PropertyGrid_Obstruct";
			this._PropertyGrid_Obstruct.SelectedNotFocusedBackColor = System.Drawing.Color.PaleTurquoise;
			this._PropertyGrid_Obstruct.Size = new System.Drawing.Size(282, 364);
			this._PropertyGrid_Obstruct.TabIndex = 1;
			this._PropertyGrid_Obstruct.Text = "_PropertyGrid_Obstruct";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this._PropertyGrid_Category);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(288, 370);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Category";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// _PropertyGrid_Category
			// 
			this._PropertyGrid_Category.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._PropertyGrid_Category.Dock = System.Windows.Forms.DockStyle.Fill;
			this._PropertyGrid_Category.GridColor = System.Drawing.Color.LightGoldenrodYellow;
			this._PropertyGrid_Category.Location = new System.Drawing.Point(3, 3);
			this._PropertyGrid_Category.Name = "_PropertyGrid_Category";
			this._PropertyGrid_Category.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._PropertyGrid_Category.SelectedNotFocusedBackColor = System.Drawing.Color.LightGoldenrodYellow;
			this._PropertyGrid_Category.Size = new System.Drawing.Size(282, 364);
			this._PropertyGrid_Category.TabIndex = 0;
			this._PropertyGrid_Category.Text = "_PropertyGrid_Category";
			// 
			// SignWeightsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 293);
			this.Controls.Add(this._WeightsTableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SignWeightsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Customize Weights used for Priority Ratings";
			this.Load += new System.EventHandler(this.SignWeightsForm_Load);
			this._WeightsTableLayoutPanel.ResumeLayout(false);
			this._WeightsTableLayoutPanel.PerformLayout();
			this._WeightsFlowLayoutPanel.ResumeLayout(false);
			this._WeightsFlowLayoutPanel.PerformLayout();
			this._WeightsTabControl.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).EndInit();
			this.tabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_Obstruct)).EndInit();
			this.tabPage3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._PropertyGrid_Category)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _WeightsTableLayoutPanel;
		private System.Windows.Forms.FlowLayoutPanel _WeightsFlowLayoutPanel;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.TabControl _WeightsTabControl;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Button _DefaultsButton;
		private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid;
		private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid_Obstruct;
		private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid_Category;

	}
}
