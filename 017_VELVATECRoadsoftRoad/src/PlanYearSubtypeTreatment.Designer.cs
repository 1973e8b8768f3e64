namespace VELVATEC.Roadsoft.Road {
	partial class PlanYearSubtypeTreatment {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing) {
				DataManager = null;
			}
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._SelectedSplitContainer = new System.Windows.Forms.SplitContainer();
			this._SelectedLabel = new System.Windows.Forms.Label();
			this._NotSelectedLabel = new System.Windows.Forms.Label();
			this._DefinedLaneMilesLabel = new System.Windows.Forms.Label();
			this._TreatmentLabel = new System.Windows.Forms.Label();
			this._SelectedLaneMilesLabel = new System.Windows.Forms.Label();
			this.PlanToolTip = new System.Windows.Forms.ToolTip(this.components);
			this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._PrintPlanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SelectedSplitContainer)).BeginInit();
			this._SelectedSplitContainer.Panel1.SuspendLayout();
			this._SelectedSplitContainer.Panel2.SuspendLayout();
			this._SelectedSplitContainer.SuspendLayout();
			this._ContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.Controls.Add(this._SelectedSplitContainer, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._DefinedLaneMilesLabel, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._TreatmentLabel, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._SelectedLaneMilesLabel, 1, 2);
			this._TableLayoutPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 5;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66667F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(173, 149);
			this._TableLayoutPanel.TabIndex = 1;
			this.PlanToolTip.SetToolTip(this._TableLayoutPanel, "Choose a year and treatment to create or edit a plan.");
			this._TableLayoutPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._TableLayoutPanel_MouseDown);
			// 
			// _SelectedSplitContainer
			// 
			this._TableLayoutPanel.SetColumnSpan(this._SelectedSplitContainer, 2);
			this._SelectedSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SelectedSplitContainer.IsSplitterFixed = true;
			this._SelectedSplitContainer.Location = new System.Drawing.Point(3, 96);
			this._SelectedSplitContainer.Name = "_SelectedSplitContainer";
			// 
			// _SelectedSplitContainer.Panel1
			// 
			this._SelectedSplitContainer.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(141)))), ((int)(((byte)(32)))));
			this._SelectedSplitContainer.Panel1.Controls.Add(this._SelectedLabel);
			this._SelectedSplitContainer.Panel1MinSize = 1;
			// 
			// _SelectedSplitContainer.Panel2
			// 
			this._SelectedSplitContainer.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(32)))), ((int)(((byte)(38)))));
			this._SelectedSplitContainer.Panel2.Controls.Add(this._NotSelectedLabel);
			this._SelectedSplitContainer.Panel2MinSize = 1;
			this._SelectedSplitContainer.Size = new System.Drawing.Size(167, 50);
			this._SelectedSplitContainer.SplitterDistance = 120;
			this._SelectedSplitContainer.SplitterWidth = 1;
			this._SelectedSplitContainer.TabIndex = 19;
			this._SelectedSplitContainer.Layout += new System.Windows.Forms.LayoutEventHandler(this._SelectedSplitContainer_Layout);
			this._SelectedSplitContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this._TableLayoutPanel_MouseDown);
			// 
			// _SelectedLabel
			// 
			this._SelectedLabel.BackColor = System.Drawing.Color.Transparent;
			this._SelectedLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SelectedLabel.ForeColor = System.Drawing.Color.AliceBlue;
			this._SelectedLabel.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.warning1;
			this._SelectedLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._SelectedLabel.Location = new System.Drawing.Point(0, 0);
			this._SelectedLabel.Margin = new System.Windows.Forms.Padding(0);
			this._SelectedLabel.Name = "_SelectedLabel";
			this._SelectedLabel.Size = new System.Drawing.Size(120, 50);
			this._SelectedLabel.TabIndex = 0;
			this._SelectedLabel.Text = "30% (00.000/00.000)";
			this._SelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._SelectedLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._TableLayoutPanel_MouseDown);
			// 
			// _NotSelectedLabel
			// 
			this._NotSelectedLabel.BackColor = System.Drawing.Color.Transparent;
			this._NotSelectedLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._NotSelectedLabel.ForeColor = System.Drawing.Color.AliceBlue;
			this._NotSelectedLabel.Location = new System.Drawing.Point(0, 0);
			this._NotSelectedLabel.Margin = new System.Windows.Forms.Padding(0);
			this._NotSelectedLabel.Name = "_NotSelectedLabel";
			this._NotSelectedLabel.Size = new System.Drawing.Size(46, 50);
			this._NotSelectedLabel.TabIndex = 1;
			this._NotSelectedLabel.Text = "30% (00.000/00.000)";
			this._NotSelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.PlanToolTip.SetToolTip(this._NotSelectedLabel, "Selected as a portion of Defined.");
			this._NotSelectedLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._TableLayoutPanel_MouseDown);
			// 
			// _DefinedLaneMilesLabel
			// 
			this._DefinedLaneMilesLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._DefinedLaneMilesLabel.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._DefinedLaneMilesLabel, 2);
			this._DefinedLaneMilesLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this._DefinedLaneMilesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._DefinedLaneMilesLabel.Location = new System.Drawing.Point(25, 52);
			this._DefinedLaneMilesLabel.Margin = new System.Windows.Forms.Padding(3);
			this._DefinedLaneMilesLabel.Name = "_DefinedLaneMilesLabel";
			this._DefinedLaneMilesLabel.Size = new System.Drawing.Size(123, 16);
			this._DefinedLaneMilesLabel.TabIndex = 3;
			this._DefinedLaneMilesLabel.Text = "Defined Lane Miles";
			this._DefinedLaneMilesLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.PlanToolTip.SetToolTip(this._DefinedLaneMilesLabel, "Target for a strategy based plan . All possible candidates for a filter based plan.");
			this._DefinedLaneMilesLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._TableLayoutPanel_MouseDown);
			// 
			// _TreatmentLabel
			// 
			this._TreatmentLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._TreatmentLabel.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._TreatmentLabel, 2);
			this._TreatmentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._TreatmentLabel.Location = new System.Drawing.Point(32, 3);
			this._TreatmentLabel.Margin = new System.Windows.Forms.Padding(3);
			this._TreatmentLabel.Name = "_TreatmentLabel";
			this._TableLayoutPanel.SetRowSpan(this._TreatmentLabel, 2);
			this._TreatmentLabel.Size = new System.Drawing.Size(109, 16);
			this._TreatmentLabel.TabIndex = 2;
			this._TreatmentLabel.Text = "Treatment Name";
			this._TreatmentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this._TreatmentLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._TableLayoutPanel_MouseDown);
			// 
			// _SelectedLaneMilesLabel
			// 
			this._SelectedLaneMilesLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this._SelectedLaneMilesLabel.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._SelectedLaneMilesLabel, 2);
			this._SelectedLaneMilesLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this._SelectedLaneMilesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._SelectedLaneMilesLabel.Location = new System.Drawing.Point(21, 74);
			this._SelectedLaneMilesLabel.Margin = new System.Windows.Forms.Padding(3);
			this._SelectedLaneMilesLabel.Name = "_SelectedLaneMilesLabel";
			this._SelectedLaneMilesLabel.Size = new System.Drawing.Size(130, 16);
			this._SelectedLaneMilesLabel.TabIndex = 4;
			this._SelectedLaneMilesLabel.Text = "Selected Lane Miles";
			this._SelectedLaneMilesLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.PlanToolTip.SetToolTip(this._SelectedLaneMilesLabel, "Quantity selected.");
			this._SelectedLaneMilesLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this._TableLayoutPanel_MouseDown);
			// 
			// _ContextMenuStrip
			// 
			this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._PrintPlanToolStripMenuItem});
			this._ContextMenuStrip.Name = "_CheckContextMenuStrip";
			this._ContextMenuStrip.Size = new System.Drawing.Size(126, 26);
			// 
			// _PrintPlanToolStripMenuItem
			// 
			this._PrintPlanToolStripMenuItem.Name = "_PrintPlanToolStripMenuItem";
			this._PrintPlanToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
			this._PrintPlanToolStripMenuItem.Text = "Print Plan";
			this._PrintPlanToolStripMenuItem.Click += new System.EventHandler(this._PrintPlanToolStripMenuItem_Click);
			// 
			// PlanYearSubtypeTreatment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this._TableLayoutPanel);
			this.Name = "PlanYearSubtypeTreatment";
			this.Size = new System.Drawing.Size(173, 149);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this._SelectedSplitContainer.Panel1.ResumeLayout(false);
			this._SelectedSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._SelectedSplitContainer)).EndInit();
			this._SelectedSplitContainer.ResumeLayout(false);
			this._ContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Label _TreatmentLabel;
		private System.Windows.Forms.Label _DefinedLaneMilesLabel;
		private System.Windows.Forms.Label _SelectedLaneMilesLabel;
		private System.Windows.Forms.SplitContainer _SelectedSplitContainer;
		private System.Windows.Forms.Label _SelectedLabel;
		private System.Windows.Forms.Label _NotSelectedLabel;
		private System.Windows.Forms.ToolTip PlanToolTip;
		private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _PrintPlanToolStripMenuItem;
	}
}
