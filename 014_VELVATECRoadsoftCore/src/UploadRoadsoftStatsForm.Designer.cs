namespace VELVATEC.Roadsoft.Core {
	partial class UploadRoadsoftStatsForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._MsgTextBox = new System.Windows.Forms.TextBox();
			this._LabelName = new System.Windows.Forms.Label();
			this._NameTextBox = new System.Windows.Forms.TextBox();
			this._LabelAgency = new System.Windows.Forms.Label();
			this._AgencyTextBox = new System.Windows.Forms.TextBox();
			this._LabelEmail = new System.Windows.Forms.Label();
			this._EmailAddressTextBox = new System.Windows.Forms.TextBox();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._OKButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this._TableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 3;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._MsgTextBox, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._LabelName, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._NameTextBox, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._LabelAgency, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._AgencyTextBox, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._LabelEmail, 0, 5);
			this._TableLayoutPanel.Controls.Add(this._EmailAddressTextBox, 0, 6);
			this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 7);
			this._TableLayoutPanel.Controls.Add(this._OKButton, 1, 8);
			this._TableLayoutPanel.Controls.Add(this._CancelButton, 2, 8);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 9;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.Size = new System.Drawing.Size(379, 319);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _MsgTextBox
			// 
			this._TableLayoutPanel.SetColumnSpan(this._MsgTextBox, 3);
			this._MsgTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._MsgTextBox.Location = new System.Drawing.Point(3, 3);
			this._MsgTextBox.Multiline = true;
			this._MsgTextBox.Name = "_MsgTextBox";
			this._MsgTextBox.ReadOnly = true;
			this._MsgTextBox.Size = new System.Drawing.Size(373, 155);
			this._MsgTextBox.TabIndex = 0;
			this._MsgTextBox.TabStop = false;
			this._MsgTextBox.Text = "To get a better idea on how Roadsoft is being utilized, the Roadsoft development team would like some basic data statistics.\r\n\r\nWould you like to upload your Roadsoft Data Statistics now?";
			// 
			// _LabelName
			// 
			this._LabelName.AutoSize = true;
			this._LabelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this._LabelName.Location = new System.Drawing.Point(3, 161);
			this._LabelName.Name = "_LabelName";
			this._LabelName.Size = new System.Drawing.Size(45, 13);
			this._LabelName.TabIndex = 1;
			this._LabelName.Text = "* Name:";
			// 
			// _NameTextBox
			// 
			this._TableLayoutPanel.SetColumnSpan(this._NameTextBox, 3);
			this._NameTextBox.Location = new System.Drawing.Point(3, 177);
			this._NameTextBox.Name = "_NameTextBox";
			this._NameTextBox.Size = new System.Drawing.Size(250, 20);
			this._NameTextBox.TabIndex = 2;
			// 
			// _LabelAgency
			// 
			this._LabelAgency.AutoSize = true;
			this._LabelAgency.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this._LabelAgency.Location = new System.Drawing.Point(3, 200);
			this._LabelAgency.Name = "_LabelAgency";
			this._LabelAgency.Size = new System.Drawing.Size(102, 13);
			this._LabelAgency.TabIndex = 3;
			this._LabelAgency.Text = "* Agency/Company:";
			// 
			// _AgencyTextBox
			// 
			this._TableLayoutPanel.SetColumnSpan(this._AgencyTextBox, 3);
			this._AgencyTextBox.Location = new System.Drawing.Point(3, 216);
			this._AgencyTextBox.Name = "_AgencyTextBox";
			this._AgencyTextBox.Size = new System.Drawing.Size(250, 20);
			this._AgencyTextBox.TabIndex = 4;
			// 
			// _LabelEmail
			// 
			this._LabelEmail.AutoSize = true;
			this._LabelEmail.Location = new System.Drawing.Point(3, 239);
			this._LabelEmail.Name = "_LabelEmail";
			this._LabelEmail.Size = new System.Drawing.Size(76, 13);
			this._LabelEmail.TabIndex = 5;
			this._LabelEmail.Text = "Email Address:";
			// 
			// _EmailAddressTextBox
			// 
			this._TableLayoutPanel.SetColumnSpan(this._EmailAddressTextBox, 3);
			this._EmailAddressTextBox.Location = new System.Drawing.Point(3, 255);
			this._EmailAddressTextBox.Name = "_EmailAddressTextBox";
			this._EmailAddressTextBox.Size = new System.Drawing.Size(250, 20);
			this._EmailAddressTextBox.TabIndex = 6;
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 3);
			this._DividerPanel.Location = new System.Drawing.Point(3, 281);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(373, 4);
			this._DividerPanel.TabIndex = 7;
			// 
			// _OKButton
			// 
			this._OKButton.AutoSize = true;
			this._OKButton.Location = new System.Drawing.Point(234, 291);
			this._OKButton.MinimumSize = new System.Drawing.Size(68, 25);
			this._OKButton.Name = "_OKButton";
			this._OKButton.Padding = new System.Windows.Forms.Padding(1);
			this._OKButton.Size = new System.Drawing.Size(68, 25);
			this._OKButton.TabIndex = 8;
			this._OKButton.TabStop = false;
			this._OKButton.Text = "OK";
			this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
			// 
			// _CancelButton
			// 
			this._CancelButton.AutoSize = true;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(308, 291);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
			this._CancelButton.Size = new System.Drawing.Size(68, 25);
			this._CancelButton.TabIndex = 9;
			this._CancelButton.TabStop = false;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// UploadRoadsoftStatsForm
			// 
			this.AcceptButton = this._OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.ClientSize = new System.Drawing.Size(379, 319);
			this.Controls.Add(this._TableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UploadRoadsoftStatsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Upload Roadsoft Statistics";
			this.Load += new System.EventHandler(this.Form_Load);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.TextBox _MsgTextBox;
		private System.Windows.Forms.Label _LabelName;
		private System.Windows.Forms.TextBox _NameTextBox;
		private System.Windows.Forms.Label _LabelAgency;
		private System.Windows.Forms.TextBox _AgencyTextBox;
		private System.Windows.Forms.Label _LabelEmail;
		private System.Windows.Forms.TextBox _EmailAddressTextBox;
		private System.Windows.Forms.Panel _DividerPanel;
		private System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.Button _CancelButton;
	}
}
