namespace DALRINOR.Roadsoft.Crash.JALLETEC
{
	partial class ExtractFromOracleForm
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
			if( disposing && (components != null) )
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(ExtractFromOracleForm));
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._InfoTextBox = new System.Windows.Forms.TextBox();
			this._LabelFrom = new System.Windows.Forms.Label();
			this._FromDTP = new System.Windows.Forms.DateTimePicker();
			this._LabelTo = new System.Windows.Forms.Label();
			this._ToDTP = new System.Windows.Forms.DateTimePicker();
			this._LabelPassword = new System.Windows.Forms.Label();
			this._PasswordTextBox = new System.Windows.Forms.TextBox();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._OKButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this._TableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.AutoSize = true;
			this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.ColumnCount = 3;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._InfoTextBox, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._LabelFrom, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._FromDTP, 1, 1);
			this._TableLayoutPanel.Controls.Add(this._LabelTo, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._ToDTP, 1, 2);
			this._TableLayoutPanel.Controls.Add(this._LabelPassword, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._PasswordTextBox, 1, 3);
			this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._OKButton, 1, 5);
			this._TableLayoutPanel.Controls.Add(this._CancelButton, 2, 5);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 6;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.Size = new System.Drawing.Size(291, 224);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _InfoTextBox
			// 
			this._TableLayoutPanel.SetColumnSpan(this._InfoTextBox, 3);
			this._InfoTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._InfoTextBox.Location = new System.Drawing.Point(3, 2);
			this._InfoTextBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._InfoTextBox.Multiline = true;
			this._InfoTextBox.Name = "_InfoTextBox";
			this._InfoTextBox.ReadOnly = true;
			this._InfoTextBox.Size = new System.Drawing.Size(285, 111);
			this._InfoTextBox.TabIndex = 0;
			this._InfoTextBox.TabStop = false;
			this._InfoTextBox.Text = resources.GetString("_InfoTextBox.Text");
			// 
			// _LabelFrom
			// 
			this._LabelFrom.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelFrom.AutoSize = true;
			this._LabelFrom.Location = new System.Drawing.Point(3, 120);
			this._LabelFrom.Name = "_LabelFrom";
			this._LabelFrom.Size = new System.Drawing.Size(59, 13);
			this._LabelFrom.TabIndex = 1;
			this._LabelFrom.Text = "From Date:";
			// 
			// _FromDTP
			// 
			this._FromDTP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._TableLayoutPanel.SetColumnSpan(this._FromDTP, 2);
			this._FromDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._FromDTP.Location = new System.Drawing.Point(68, 117);
			this._FromDTP.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._FromDTP.Name = "_FromDTP";
			this._FromDTP.Size = new System.Drawing.Size(220, 20);
			this._FromDTP.TabIndex = 2;
			// 
			// _LabelTo
			// 
			this._LabelTo.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelTo.AutoSize = true;
			this._LabelTo.Location = new System.Drawing.Point(13, 144);
			this._LabelTo.Name = "_LabelTo";
			this._LabelTo.Size = new System.Drawing.Size(49, 13);
			this._LabelTo.TabIndex = 3;
			this._LabelTo.Text = "To Date:";
			// 
			// _ToDTP
			// 
			this._ToDTP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._TableLayoutPanel.SetColumnSpan(this._ToDTP, 2);
			this._ToDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._ToDTP.Location = new System.Drawing.Point(68, 141);
			this._ToDTP.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._ToDTP.Name = "_ToDTP";
			this._ToDTP.Size = new System.Drawing.Size(220, 20);
			this._ToDTP.TabIndex = 4;
			// 
			// _LabelPassword
			// 
			this._LabelPassword.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._LabelPassword.AutoSize = true;
			this._LabelPassword.Location = new System.Drawing.Point(6, 168);
			this._LabelPassword.Name = "_LabelPassword";
			this._LabelPassword.Size = new System.Drawing.Size(56, 13);
			this._LabelPassword.TabIndex = 5;
			this._LabelPassword.Text = "Password:";
			// 
			// _PasswordTextBox
			// 
			this._PasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._TableLayoutPanel.SetColumnSpan(this._PasswordTextBox, 2);
			this._PasswordTextBox.Location = new System.Drawing.Point(68, 165);
			this._PasswordTextBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._PasswordTextBox.MaxLength = 25;
			this._PasswordTextBox.Name = "_PasswordTextBox";
			this._PasswordTextBox.Size = new System.Drawing.Size(220, 20);
			this._PasswordTextBox.TabIndex = 6;
			this._PasswordTextBox.UseSystemPasswordChar = true;
			this._PasswordTextBox.Enter += new System.EventHandler(this._PasswordTextBox_Enter);
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 3);
			this._DividerPanel.Location = new System.Drawing.Point(3, 189);
			this._DividerPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(285, 4);
			this._DividerPanel.TabIndex = 7;
			// 
			// _OKButton
			// 
			this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._OKButton.AutoSize = true;
			this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._OKButton.Location = new System.Drawing.Point(167, 197);
			this._OKButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._OKButton.MinimumSize = new System.Drawing.Size(63, 22);
			this._OKButton.Name = "_OKButton";
			this._OKButton.Padding = new System.Windows.Forms.Padding(1);
			this._OKButton.Size = new System.Drawing.Size(63, 25);
			this._OKButton.TabIndex = 8;
			this._OKButton.Text = "Extract";
			this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
			// 
			// _CancelButton
			// 
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(236, 197);
			this._CancelButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
			this._CancelButton.Size = new System.Drawing.Size(52, 25);
			this._CancelButton.TabIndex = 9;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// ExtractFromOracleForm
			// 
			this.AcceptButton = this._OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this._CancelButton;
			this.ClientSize = new System.Drawing.Size(291, 224);
			this.Controls.Add(this._TableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExtractFromOracleForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Extract BRILALIN Data from Oracle";
			this.Shown += new System.EventHandler(this.Form_Shown);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.TextBox _InfoTextBox;
		private System.Windows.Forms.Label _LabelFrom;
		private System.Windows.Forms.DateTimePicker _FromDTP;
		private System.Windows.Forms.Label _LabelTo;
		private System.Windows.Forms.DateTimePicker _ToDTP;
		private System.Windows.Forms.Label _LabelPassword;
		private System.Windows.Forms.TextBox _PasswordTextBox;
		private System.Windows.Forms.Panel _DividerPanel;
		private System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.Button _CancelButton;
	}
}
