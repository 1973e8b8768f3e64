namespace DALRINOR.Common.WinForms.EntityMirroring
{
	partial class DefaultValuesDockContent
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._UseDefaultsCheckbox = new System.Windows.Forms.CheckBox();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._SaveButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this._UseDefaultsCheckbox, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._SaveButton, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(356, 375);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// _UseDefaultsCheckbox
			// 
			this._UseDefaultsCheckbox.AutoSize = true;
			this._UseDefaultsCheckbox.Location = new System.Drawing.Point(3, 3);
			this._UseDefaultsCheckbox.Name = "_UseDefaultsCheckbox";
			this._UseDefaultsCheckbox.Size = new System.Drawing.Size(224, 17);
			this._UseDefaultsCheckbox.TabIndex = 33;
			this._UseDefaultsCheckbox.Text = "Always apply default values to new assets";
			this._UseDefaultsCheckbox.UseVisualStyleBackColor = true;
			this._UseDefaultsCheckbox.CheckedChanged += new System.EventHandler(this._UseDefaultsCheckbox_CheckedChanged);
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SmartPropertyGrid.CommentsHeight = 70;
			this._SmartPropertyGrid.CommentsVisibility = true;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 26);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeysNoEdit;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(350, 305);
			this._SmartPropertyGrid.TabIndex = 24;
			this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.betweenFirstColumnAndValuesColumnOnly;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			// 
			// _SaveButton
			// 
			this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this._SaveButton.Location = new System.Drawing.Point(264, 337);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Size = new System.Drawing.Size(89, 35);
			this._SaveButton.TabIndex = 0;
			this._SaveButton.Text = "Save";
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			// 
			// DefaultValuesDockContent
			// 
			this.ClientSize = new System.Drawing.Size(356, 375);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "DefaultValuesDockContent";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button _SaveButton;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private System.Windows.Forms.CheckBox _UseDefaultsCheckbox;
	}
}
