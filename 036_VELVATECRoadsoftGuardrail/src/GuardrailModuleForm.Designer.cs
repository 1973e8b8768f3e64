using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Guardrail {
	partial class GuardrailModuleForm {

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TableLayoutPanel _inventoryLayoutPanel;
		private System.Windows.Forms.Label lblInventory;
		private System.Windows.Forms.TableLayoutPanel _cmdLayoutPanel;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.Button _AddReminderButton;
		private System.Windows.Forms.Button _UndoButton;
		private System.Windows.Forms.Button _PrintButton;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null)
					components.Dispose();

				if (_GuardrailDataManager != null)
				{
					_GuardrailDataManager.GuardrailSelectionChanged -= _GuardrailDataManager_GuardrailSelectionChanged;
					_GuardrailDataManager.GuardrailDataChanged -= _GuardrailDataManager_GuardrailDataChanged;
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuardrailModuleForm));
			this._inventoryLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.lblInventory = new System.Windows.Forms.Label();
			this._cmdLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._SaveButton = new System.Windows.Forms.Button();
			this._AddReminderButton = new System.Windows.Forms.Button();
			this._UndoButton = new System.Windows.Forms.Button();
			this._PrintButton = new System.Windows.Forms.Button();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._inventoryLayoutPanel.SuspendLayout();
			this._cmdLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// _inventoryLayoutPanel
			// 
			this._inventoryLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._inventoryLayoutPanel.ColumnCount = 1;
			this._inventoryLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._inventoryLayoutPanel.Controls.Add(this.lblInventory, 0, 0);
			this._inventoryLayoutPanel.Controls.Add(this._cmdLayoutPanel, 0, 2);
			this._inventoryLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
			this._inventoryLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._inventoryLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._inventoryLayoutPanel.Name = "_inventoryLayoutPanel";
			this._inventoryLayoutPanel.RowCount = 3;
			this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
			this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._inventoryLayoutPanel.Size = new System.Drawing.Size(376, 603);
			this._inventoryLayoutPanel.TabIndex = 3;
			// 
			// lblInventory
			// 
			this.lblInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblInventory.AutoSize = true;
			this.lblInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblInventory.Location = new System.Drawing.Point(3, 1);
			this.lblInventory.Name = "lblInventory";
			this.lblInventory.Size = new System.Drawing.Size(115, 13);
			this.lblInventory.TabIndex = 26;
			this.lblInventory.Text = "Guardrail Inventory";
			// 
			// _cmdLayoutPanel
			// 
			this._cmdLayoutPanel.AutoSize = true;
			this._cmdLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._cmdLayoutPanel.ColumnCount = 6;
			this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._cmdLayoutPanel.Controls.Add(this._SaveButton, 3, 0);
			this._cmdLayoutPanel.Controls.Add(this._UndoButton, 2, 0);
			this._cmdLayoutPanel.Controls.Add(this._PrintButton, 0, 0);
            this._cmdLayoutPanel.Controls.Add(this._AddReminderButton, 0, 0);
            this._cmdLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._cmdLayoutPanel.Location = new System.Drawing.Point(1, 570);
			this._cmdLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
			this._cmdLayoutPanel.Name = "_cmdLayoutPanel";
			this._cmdLayoutPanel.RowCount = 1;
			this._cmdLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._cmdLayoutPanel.Size = new System.Drawing.Size(374, 32);
			this._cmdLayoutPanel.TabIndex = 3;
			// 
			// _SaveButton
			// 
			this._SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._SaveButton.AutoSize = true;
			this._SaveButton.Location = new System.Drawing.Point(302, 3);
			this._SaveButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Size = new System.Drawing.Size(71, 26);
			this._SaveButton.TabIndex = 30;
			this._SaveButton.Text = "&Save";
			this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
			
            // 
            // _addReminderButton
            // 
            this._AddReminderButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._AddReminderButton.AutoSize = true;
            this._AddReminderButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.reminder;
            this._AddReminderButton.Location = new System.Drawing.Point(302, 3);
            this._AddReminderButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._AddReminderButton.Name = "_SaveButton";
            this._AddReminderButton.Size = new System.Drawing.Size(71, 26);
            this._AddReminderButton.TabIndex = 30;
            this._AddReminderButton.Text = "&Add Reminder";
            this._AddReminderButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._AddReminderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddReminderButton.UseVisualStyleBackColor = true;
            this._AddReminderButton.Click += new System.EventHandler(this._addReminderButton_Click);
            // 
            // _UndoButton
            // 
            this._UndoButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._UndoButton.AutoSize = true;
			this._UndoButton.Enabled = false;
			this._UndoButton.Location = new System.Drawing.Point(229, 3);
			this._UndoButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this._UndoButton.Name = "_UndoButton";
			this._UndoButton.Size = new System.Drawing.Size(71, 26);
			this._UndoButton.TabIndex = 31;
			this._UndoButton.Text = "&Undo";
			this._UndoButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._UndoButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._UndoButton.UseVisualStyleBackColor = true;
			this._UndoButton.Click += new System.EventHandler(this._UndoButton_Click);
			// 
			// _PrintButton
			// 
			this._PrintButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._PrintButton.AutoSize = true;
			this._PrintButton.Location = new System.Drawing.Point(156, 3);
			this._PrintButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this._PrintButton.Name = "_PrintButton";
			this._PrintButton.Size = new System.Drawing.Size(71, 26);
			this._PrintButton.TabIndex = 33;
			this._PrintButton.Text = "Print";
			this._PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._PrintButton.UseVisualStyleBackColor = true;
			this._PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SmartPropertyGrid.CommentsHeight = 70;
			this._SmartPropertyGrid.CommentsVisibility = true;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.LabelColumnWidthRatio = 0.2D;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 17);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Vertical;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(370, 549);
			this._SmartPropertyGrid.TabIndex = 0;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.Comment;
			this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
			this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
			// 
			// GuardrailModuleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(376, 603);
			this.Controls.Add(this._inventoryLayoutPanel);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GuardrailModuleForm";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
			this.Text = "GuardrailModuleForm";
			this.Load += new System.EventHandler(this.GuardrailModuleForm_Load);
			this._inventoryLayoutPanel.ResumeLayout(false);
			this._inventoryLayoutPanel.PerformLayout();
			this._cmdLayoutPanel.ResumeLayout(false);
			this._cmdLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
