namespace VELVATEC.Roadsoft.Core.Plugins
{
	partial class UserListForm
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
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
			this._UsersGrid = new System.Windows.Forms.DataGridView();
			this._AddButton = new System.Windows.Forms.Button();
			this._EditButton = new System.Windows.Forms.Button();
			this._ResetPasswordButton = new System.Windows.Forms.Button();
			this._DeleteButton = new System.Windows.Forms.Button();
			this._RecreateUserFEAButton = new System.Windows.Forms.Button();
			this._toolTip = new System.Windows.Forms.ToolTip(this.components);
			this._colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colFirstName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colLastName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colIsPowerUser = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this._colLastLogin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._UsersGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 2;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._SearchTextBox, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._UsersGrid, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._AddButton, 1, 1);
			this._TableLayoutPanel.Controls.Add(this._EditButton, 1, 2);
			this._TableLayoutPanel.Controls.Add(this._ResetPasswordButton, 1, 3);
			this._TableLayoutPanel.Controls.Add(this._DeleteButton, 1, 4);
			this._TableLayoutPanel.Controls.Add(this._RecreateUserFEAButton, 1, 5);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 7;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(726, 405);
			this._TableLayoutPanel.TabIndex = 0;
			// 
			// _SearchTextBox
			// 
			this._SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._SearchTextBox.Location = new System.Drawing.Point(3, 3);
			this._SearchTextBox.Name = "_SearchTextBox";
			this._SearchTextBox.SearchPrompt = "Find First, Last, or Login Name";
			this._SearchTextBox.Size = new System.Drawing.Size(600, 20);
			this._SearchTextBox.TabIndex = 0;
			this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
			// 
			// _UsersGrid
			// 
			this._UsersGrid.AllowUserToAddRows = false;
			this._UsersGrid.AllowUserToDeleteRows = false;
			this._UsersGrid.AllowUserToResizeRows = false;
			this._UsersGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._UsersGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this._UsersGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._UsersGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colID,
            this._colUserName,
            this._colFirstName,
            this._colLastName,
            this._colIsPowerUser,
            this._colLastLogin});
			this._UsersGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._UsersGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this._UsersGrid.Location = new System.Drawing.Point(3, 29);
			this._UsersGrid.MultiSelect = false;
			this._UsersGrid.Name = "_UsersGrid";
			this._UsersGrid.ReadOnly = true;
			this._UsersGrid.RowHeadersVisible = false;
			this._TableLayoutPanel.SetRowSpan(this._UsersGrid, 6);
			this._UsersGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._UsersGrid.Size = new System.Drawing.Size(600, 373);
			this._UsersGrid.TabIndex = 1;
			this._UsersGrid.DoubleClick += new System.EventHandler(this._EditButton_Click);
			// 
			// _AddButton
			// 
			this._AddButton.AutoSize = true;
			this._AddButton.Location = new System.Drawing.Point(609, 29);
			this._AddButton.MinimumSize = new System.Drawing.Size(114, 27);
			this._AddButton.Name = "_AddButton";
			this._AddButton.Padding = new System.Windows.Forms.Padding(2);
			this._AddButton.Size = new System.Drawing.Size(114, 27);
			this._AddButton.TabIndex = 2;
			this._AddButton.Text = "Add User";
			this._AddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._toolTip.SetToolTip(this._AddButton, "Add a new Roadsoft User.");
			this._AddButton.UseVisualStyleBackColor = true;
			this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
			// 
			// _EditButton
			// 
			this._EditButton.AutoSize = true;
			this._EditButton.Location = new System.Drawing.Point(609, 62);
			this._EditButton.MinimumSize = new System.Drawing.Size(114, 27);
			this._EditButton.Name = "_EditButton";
			this._EditButton.Padding = new System.Windows.Forms.Padding(2);
			this._EditButton.Size = new System.Drawing.Size(114, 27);
			this._EditButton.TabIndex = 3;
			this._EditButton.Text = "Edit User";
			this._EditButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._toolTip.SetToolTip(this._EditButton, "Edit the selected user.");
			this._EditButton.UseVisualStyleBackColor = true;
			this._EditButton.Click += new System.EventHandler(this._EditButton_Click);
			// 
			// _ResetPasswordButton
			// 
			this._ResetPasswordButton.AutoSize = true;
			this._ResetPasswordButton.Location = new System.Drawing.Point(609, 95);
			this._ResetPasswordButton.Name = "_ResetPasswordButton";
			this._ResetPasswordButton.Padding = new System.Windows.Forms.Padding(2);
			this._ResetPasswordButton.Size = new System.Drawing.Size(114, 27);
			this._ResetPasswordButton.TabIndex = 4;
			this._ResetPasswordButton.Text = "Reset Password";
			this._ResetPasswordButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._toolTip.SetToolTip(this._ResetPasswordButton, "Reset the selected user\'s password.");
			this._ResetPasswordButton.UseVisualStyleBackColor = true;
			this._ResetPasswordButton.Click += new System.EventHandler(this._ResetPasswordButton_Click);
			// 
			// _DeleteButton
			// 
			this._DeleteButton.AutoSize = true;
			this._DeleteButton.Location = new System.Drawing.Point(609, 128);
			this._DeleteButton.MinimumSize = new System.Drawing.Size(114, 27);
			this._DeleteButton.Name = "_DeleteButton";
			this._DeleteButton.Padding = new System.Windows.Forms.Padding(2);
			this._DeleteButton.Size = new System.Drawing.Size(114, 27);
			this._DeleteButton.TabIndex = 5;
			this._DeleteButton.Text = "Delete User";
			this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._toolTip.SetToolTip(this._DeleteButton, "Delete the selected user.");
			this._DeleteButton.UseVisualStyleBackColor = true;
			this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
			// 
			// _RecreateUserFEAButton
			// 
			this._RecreateUserFEAButton.AutoSize = true;
			this._RecreateUserFEAButton.Location = new System.Drawing.Point(609, 161);
			this._RecreateUserFEAButton.MinimumSize = new System.Drawing.Size(114, 27);
			this._RecreateUserFEAButton.Name = "_RecreateUserFEAButton";
			this._RecreateUserFEAButton.Padding = new System.Windows.Forms.Padding(2);
			this._RecreateUserFEAButton.Size = new System.Drawing.Size(114, 27);
			this._RecreateUserFEAButton.TabIndex = 6;
			this._RecreateUserFEAButton.Text = "Recreate Shp";
			this._RecreateUserFEAButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._toolTip.SetToolTip(this._RecreateUserFEAButton, "Recreate the selected user\'s Shape FEA tables.");
			this._RecreateUserFEAButton.UseVisualStyleBackColor = true;
			this._RecreateUserFEAButton.Click += new System.EventHandler(this._RecreateUserFEAButton_Click);
			// 
			// _toolTip
			// 
			this._toolTip.IsBalloon = true;
			// 
			// _colID
			// 
			this._colID.DataPropertyName = "ID";
			this._colID.HeaderText = "ID";
			this._colID.Name = "_colID";
			this._colID.ReadOnly = true;
			this._colID.Visible = false;
			this._colID.Width = 24;
			// 
			// _colUserName
			// 
			this._colUserName.DataPropertyName = "UserName";
			this._colUserName.HeaderText = "Login Name";
			this._colUserName.Name = "_colUserName";
			this._colUserName.ReadOnly = true;
			this._colUserName.Width = 89;
			// 
			// _colFirstName
			// 
			this._colFirstName.DataPropertyName = "FirstName";
			this._colFirstName.HeaderText = "First Name";
			this._colFirstName.Name = "_colFirstName";
			this._colFirstName.ReadOnly = true;
			this._colFirstName.Width = 82;
			// 
			// _colLastName
			// 
			this._colLastName.DataPropertyName = "LastName";
			this._colLastName.HeaderText = "Last Name";
			this._colLastName.Name = "_colLastName";
			this._colLastName.ReadOnly = true;
			this._colLastName.Width = 83;
			// 
			// _colIsPowerUser
			// 
			this._colIsPowerUser.DataPropertyName = "isPowerUser";
			this._colIsPowerUser.HeaderText = "Power User";
			this._colIsPowerUser.Name = "_colIsPowerUser";
			this._colIsPowerUser.ReadOnly = true;
			this._colIsPowerUser.Width = 68;
			// 
			// _colLastLogin
			// 
			this._colLastLogin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colLastLogin.DataPropertyName = "LastLogin";
			dataGridViewCellStyle2.Format = "g";
			dataGridViewCellStyle2.NullValue = null;
			this._colLastLogin.DefaultCellStyle = dataGridViewCellStyle2;
			this._colLastLogin.HeaderText = "Last Login";
			this._colLastLogin.Name = "_colLastLogin";
			this._colLastLogin.ReadOnly = true;
			// 
			// UserListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(726, 405);
			this.Controls.Add(this._TableLayoutPanel);
			this.Icon = VELVATEC.Roadsoft.Core.Plugins.Properties.Resources.list_users_icon;
			this.MinimizeBox = false;
			this.Name = "UserListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Roadsoft Users List";
			this.Shown += new System.EventHandler(this.Form_Shown);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._UsersGrid)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private DALRINOR.WinForms.Controls.SearchTextBox _SearchTextBox;
        private System.Windows.Forms.DataGridView _UsersGrid;
        private System.Windows.Forms.Button _AddButton;
        private System.Windows.Forms.Button _EditButton;
        private System.Windows.Forms.Button _ResetPasswordButton;
        private System.Windows.Forms.Button _DeleteButton;
        private System.Windows.Forms.ToolTip _toolTip;
        private System.Windows.Forms.Button _RecreateUserFEAButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colID;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colFirstName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colLastName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn _colIsPowerUser;
		private System.Windows.Forms.DataGridViewTextBoxColumn _colLastLogin;
    }
}
