using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

using C1.Win.C1FlexGrid;
using VisualHint.SmartPropertyGrid;


namespace VELVATEC.Roadsoft.Road
{
	public partial class URCISampleForm : VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing && _URCISampleDataManager != null)
			{
				_URCISampleDataManager.SampleSelectionChanged -= _URCISampleDataManager_SampleSelectionChanged;
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Form Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(URCISampleForm));
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._URCISmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._TotalsC1FlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._URCISmartPropertyGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._TotalsC1FlexGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.ColumnCount = 1;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._URCISmartPropertyGrid, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._TotalsC1FlexGrid, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 5;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 135F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(397, 476);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _URCISmartPropertyGrid
			// 
			this._URCISmartPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._URCISmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._URCISmartPropertyGrid.CommentsHeight = 70;
			this._URCISmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._URCISmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._URCISmartPropertyGrid.Location = new System.Drawing.Point(3, 138);
			this._URCISmartPropertyGrid.Name = "_URCISmartPropertyGrid";
			this._URCISmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.EnterKeyNavigation;
			this._URCISmartPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
			this._URCISmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._URCISmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._URCISmartPropertyGrid.Size = new System.Drawing.Size(391, 285);
			this._URCISmartPropertyGrid.TabIndex = 9;
			this._URCISmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.PropertyEditorNavigation;
			this._URCISmartPropertyGrid.Text = "propertyGrid1";
			this._URCISmartPropertyGrid.ToolTipMode = ((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.LabelToolTips | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ValueToolTips)));
			this._URCISmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._URCISmartPropertyGrid_PropertyChanged);
			this._URCISmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._URCISmartPropertyGrid_HyperLinkPropertyClicked);
			// 
			// _TotalsC1FlexGrid
			// 
			this._TotalsC1FlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this._TotalsC1FlexGrid.AllowEditing = false;
			this._TotalsC1FlexGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this._TotalsC1FlexGrid.ColumnInfo = resources.GetString("_TotalsC1FlexGrid.ColumnInfo");
			this._TotalsC1FlexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TotalsC1FlexGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this._TotalsC1FlexGrid.Location = new System.Drawing.Point(3, 429);
			this._TotalsC1FlexGrid.Name = "_TotalsC1FlexGrid";
			this._TotalsC1FlexGrid.Rows.Count = 1;
			this._TotalsC1FlexGrid.Rows.DefaultSize = 19;
			this._TotalsC1FlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this._TotalsC1FlexGrid.Size = new System.Drawing.Size(391, 44);
			this._TotalsC1FlexGrid.StyleInfo = resources.GetString("_TotalsC1FlexGrid.StyleInfo");
			this._TotalsC1FlexGrid.TabIndex = 8;
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SmartPropertyGrid.CommentsHeight = 70;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.EnterKeyNavigation;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(391, 129);
			this._SmartPropertyGrid.TabIndex = 5;
			this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.PropertyEditorNavigation;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = ((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.LabelToolTips | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ValueToolTips)));
			this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
			// 
			// URCISampleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(397, 476);
			this.Controls.Add(this._TableLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "URCISampleForm";
			this.Text = "Unsurfaced Road Inspection";
			this._TableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._URCISmartPropertyGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._TotalsC1FlexGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private C1FlexGrid _TotalsC1FlexGrid;
		private VisualHint.SmartPropertyGrid.PropertyGrid _URCISmartPropertyGrid;

	}
}
