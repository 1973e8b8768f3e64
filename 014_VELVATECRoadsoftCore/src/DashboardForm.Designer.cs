namespace VELVATEC.Roadsoft.Core
{
	partial class DashboardForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardForm));
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._GenerateButton = new System.Windows.Forms.Button();
			this._Chart = new C1.Win.C1Chart.C1Chart();
			this._LabelSummary = new System.Windows.Forms.Label();
			this._SummaryTypeComboBox = new System.Windows.Forms.ComboBox();
			this._LabelOptions = new System.Windows.Forms.Label();
			this._OptionsPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._FlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this._BottomButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._ApplyLegendButton = new System.Windows.Forms.Button();
			this._ExportButton = new System.Windows.Forms.Button();
			this._PrintButton = new System.Windows.Forms.Button();
			this._TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._Chart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._OptionsPropertyGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._FlexGrid)).BeginInit();
			this._BottomButtonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.Controls.Add(this._GenerateButton, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._FlexGrid, 1, 0);
			this._TableLayoutPanel.Controls.Add(this._Chart, 0, 5);
			this._TableLayoutPanel.Controls.Add(this._LabelSummary, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._SummaryTypeComboBox, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._LabelOptions, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._OptionsPropertyGrid, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._BottomButtonPanel, 0, 6);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 7;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(918, 666);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _GenerateButton
			// 
			this._GenerateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._GenerateButton.AutoSize = true;
			this._GenerateButton.Location = new System.Drawing.Point(237, 327);
			this._GenerateButton.Name = "_GenerateButton";
			this._GenerateButton.Padding = new System.Windows.Forms.Padding(2);
			this._GenerateButton.Size = new System.Drawing.Size(175, 27);
			this._GenerateButton.TabIndex = 7;
			this._GenerateButton.Text = "Re-generate Table and Chart";
			this._GenerateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._GenerateButton.UseVisualStyleBackColor = true;
			this._GenerateButton.Click += new System.EventHandler(this._GenerateButton_Click);
			// 
			// _Chart
			// 
			this._Chart.BackColor = System.Drawing.Color.Transparent;
			this._Chart.Dock = System.Windows.Forms.DockStyle.Fill;
			this._Chart.Font = new System.Drawing.Font("Calibri", 12F);
			this._Chart.Location = new System.Drawing.Point(418, 3);
			this._Chart.Name = "_Chart";
			this._Chart.PropBag = resources.GetString("_Chart.PropBag");
			this._TableLayoutPanel.SetColumnSpan(this._Chart, 2);
			this._Chart.Size = new System.Drawing.Size(497, 351);
			this._Chart.TabIndex = 4;
			// 
			// _LabelSummary
			// 
			this._LabelSummary.AutoSize = true;
			this._LabelSummary.Location = new System.Drawing.Point(3, 0);
			this._LabelSummary.Name = "_LabelSummary";
			this._LabelSummary.Size = new System.Drawing.Size(53, 13);
			this._LabelSummary.TabIndex = 0;
			this._LabelSummary.Text = "Summary:";
			// 
			// _SummaryTypeComboBox
			// 
			this._SummaryTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._SummaryTypeComboBox.FormattingEnabled = true;
			this._SummaryTypeComboBox.Location = new System.Drawing.Point(3, 16);
			this._SummaryTypeComboBox.Name = "_SummaryTypeComboBox";
			this._SummaryTypeComboBox.Size = new System.Drawing.Size(409, 21);
			this._SummaryTypeComboBox.TabIndex = 1;
			this._SummaryTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._SummaryTypeComboBox_SelectedIndexChanged);
			// 
			// _LabelOptions
			// 
			this._LabelOptions.AutoSize = true;
			this._LabelOptions.Location = new System.Drawing.Point(3, 40);
			this._LabelOptions.Name = "_LabelOptions";
			this._LabelOptions.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this._LabelOptions.Size = new System.Drawing.Size(46, 15);
			this._LabelOptions.TabIndex = 2;
			this._LabelOptions.Text = "Options:";
			// 
			// _OptionsPropertyGrid
			// 
			this._OptionsPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._OptionsPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._OptionsPropertyGrid.Location = new System.Drawing.Point(3, 58);
			this._OptionsPropertyGrid.Name = "_OptionsPropertyGrid";
			this._OptionsPropertyGrid.Size = new System.Drawing.Size(409, 263);
			this._OptionsPropertyGrid.TabIndex = 3;
			this._OptionsPropertyGrid.Text = "propertyGrid1";
			// 
			// _FlexGrid
			// 
			this._FlexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FlexGrid.Location = new System.Drawing.Point(3, 360);
			this._FlexGrid.Name = "_FlexGrid";
			this._TableLayoutPanel.SetRowSpan(this._FlexGrid, 5);
			this._FlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this._FlexGrid.Size = new System.Drawing.Size(912, 263);
			this._FlexGrid.TabIndex = 5;
			this._FlexGrid.AllowEditing = false;
			this._FlexGrid.Cols.Fixed = 0;
			// 
			// _BottomButtonPanel
			// 
			this._TableLayoutPanel.SetColumnSpan(this._BottomButtonPanel, 2);
			this._BottomButtonPanel.AutoSize = true;
			this._BottomButtonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._BottomButtonPanel.Controls.Add(this._ApplyLegendButton);
			this._BottomButtonPanel.Controls.Add(this._ExportButton);
			this._BottomButtonPanel.Controls.Add(this._PrintButton);
			this._BottomButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._BottomButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._BottomButtonPanel.Location = new System.Drawing.Point(3, 629);
			this._BottomButtonPanel.Name = "_BottomButtonPanel";
			this._BottomButtonPanel.Size = new System.Drawing.Size(912, 34);
			this._BottomButtonPanel.TabIndex = 6;
			// 
			// _ApplyLegendButton
			// 
			this._ApplyLegendButton.AutoSize = true;
			this._ApplyLegendButton.Location = new System.Drawing.Point(807, 3);
			this._ApplyLegendButton.Name = "_ApplyLegendButton";
			this._ApplyLegendButton.Padding = new System.Windows.Forms.Padding(2);
			this._ApplyLegendButton.Size = new System.Drawing.Size(102, 27);
			this._ApplyLegendButton.TabIndex = 2;
			this._ApplyLegendButton.Text = "Apply Legend";
			this._ApplyLegendButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ApplyLegendButton.UseVisualStyleBackColor = true;
			this._ApplyLegendButton.Visible = false;
			// 
			// _ExportButton
			// 
			this._ExportButton.AutoSize = true;
			this._ExportButton.Location = new System.Drawing.Point(726, 3);
			this._ExportButton.Name = "_ExportButton";
			this._ExportButton.Padding = new System.Windows.Forms.Padding(2);
			this._ExportButton.Size = new System.Drawing.Size(75, 27);
			this._ExportButton.TabIndex = 1;
			this._ExportButton.Text = "Export";
			this._ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ExportButton.UseVisualStyleBackColor = true;
			this._ExportButton.Visible = false;
			// 
			// _PrintButton
			// 
			this._PrintButton.AutoSize = true;
			this._PrintButton.Location = new System.Drawing.Point(645, 3);
			this._PrintButton.Name = "_PrintButton";
			this._PrintButton.Padding = new System.Windows.Forms.Padding(2);
			this._PrintButton.Size = new System.Drawing.Size(75, 27);
			this._PrintButton.TabIndex = 0;
			this._PrintButton.Text = "Print";
			this._PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._PrintButton.UseVisualStyleBackColor = true;
			this._PrintButton.Visible = true;
			// 
			// DashboardForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this._TableLayoutPanel);
			this.Name = "DashboardForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dashboard";
			this.Load += new System.EventHandler(this.Form_Load);
			this.Shown += new System.EventHandler(this.Form_Shown);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._Chart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._OptionsPropertyGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._FlexGrid)).EndInit();
			this._BottomButtonPanel.ResumeLayout(false);
			this._BottomButtonPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;

		System.Windows.Forms.Label _LabelSummary;
		System.Windows.Forms.Label _LabelOptions;
		System.Windows.Forms.ComboBox _SummaryTypeComboBox;
		VisualHint.SmartPropertyGrid.PropertyGrid _OptionsPropertyGrid;
		C1.Win.C1Chart.C1Chart _Chart;
		C1.Win.C1FlexGrid.C1FlexGrid _FlexGrid;
		System.Windows.Forms.FlowLayoutPanel _BottomButtonPanel;
		System.Windows.Forms.Button _PrintButton;
		System.Windows.Forms.Button _ExportButton;
		System.Windows.Forms.Button _ApplyLegendButton;
		System.Windows.Forms.Button _GenerateButton;

	}
}
