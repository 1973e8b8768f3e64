using System.ComponentModel;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Core
{
    partial class UserPasswordChangeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
        private void InitializeComponent()
        {
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._NewPasswordTextBox = new System.Windows.Forms.TextBox();
            this._LabelNewPassword = new System.Windows.Forms.Label();
            this._LabelPasswordConfirm = new System.Windows.Forms.Label();
            this._PasswordConfirmTextBox = new System.Windows.Forms.TextBox();
            this._ButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._PanelDivider = new System.Windows.Forms.Panel();
            this._LabelCurrentPassword = new System.Windows.Forms.Label();
            this._CurrentPasswordTextBox = new System.Windows.Forms.TextBox();
            this._PasswordRulesLabel = new System.Windows.Forms.Label();
            this._tableLayoutPanel.SuspendLayout();
            this._ButtonsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.Controls.Add(this._NewPasswordTextBox, 1, 1);
            this._tableLayoutPanel.Controls.Add(this._LabelNewPassword, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._LabelPasswordConfirm, 0, 2);
            this._tableLayoutPanel.Controls.Add(this._PasswordConfirmTextBox, 1, 2);
            this._tableLayoutPanel.Controls.Add(this._ButtonsTableLayoutPanel, 0, 4);
            this._tableLayoutPanel.Controls.Add(this._LabelCurrentPassword, 0, 0);
            this._tableLayoutPanel.Controls.Add(this._CurrentPasswordTextBox, 1, 0);
            this._tableLayoutPanel.Controls.Add(this._PasswordRulesLabel, 0, 3);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 5;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(262, 400);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // _NewPasswordTextBox
            // 
            this._NewPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._NewPasswordTextBox.Location = new System.Drawing.Point(103, 29);
            this._NewPasswordTextBox.MaxLength = 50;
            this._NewPasswordTextBox.Name = "_NewPasswordTextBox";
            this._NewPasswordTextBox.Size = new System.Drawing.Size(161, 20);
            this._NewPasswordTextBox.TabIndex = 3;
            this._NewPasswordTextBox.UseSystemPasswordChar = true;
            this._NewPasswordTextBox.Enter += new System.EventHandler(this._PasswordTextBoxes_Enter);
            // 
            // _LabelNewPassword
            // 
            this._LabelNewPassword.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelNewPassword.AutoSize = true;
            this._LabelNewPassword.Location = new System.Drawing.Point(16, 32);
            this._LabelNewPassword.Name = "_LabelNewPassword";
            this._LabelNewPassword.Size = new System.Drawing.Size(81, 13);
            this._LabelNewPassword.TabIndex = 2;
            this._LabelNewPassword.Text = "New Password:";
            // 
            // _LabelPasswordConfirm
            // 
            this._LabelPasswordConfirm.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelPasswordConfirm.AutoSize = true;
            this._LabelPasswordConfirm.Location = new System.Drawing.Point(3, 58);
            this._LabelPasswordConfirm.Name = "_LabelPasswordConfirm";
            this._LabelPasswordConfirm.Size = new System.Drawing.Size(94, 13);
            this._LabelPasswordConfirm.TabIndex = 4;
            this._LabelPasswordConfirm.Text = "Confirm Password:";
            // 
            // _PasswordConfirmTextBox
            // 
            this._PasswordConfirmTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._PasswordConfirmTextBox.Location = new System.Drawing.Point(103, 55);
            this._PasswordConfirmTextBox.MaxLength = 50;
            this._PasswordConfirmTextBox.Name = "_PasswordConfirmTextBox";
            this._PasswordConfirmTextBox.Size = new System.Drawing.Size(161, 20);
            this._PasswordConfirmTextBox.TabIndex = 5;
            this._PasswordConfirmTextBox.UseSystemPasswordChar = true;
            this._PasswordConfirmTextBox.Enter += new System.EventHandler(this._PasswordTextBoxes_Enter);
            // 
            // _ButtonsTableLayoutPanel
            // 
            this._ButtonsTableLayoutPanel.AutoSize = true;
            this._ButtonsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ButtonsTableLayoutPanel.ColumnCount = 3;
            this._tableLayoutPanel.SetColumnSpan(this._ButtonsTableLayoutPanel, 2);
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.Controls.Add(this._CancelButton, 2, 1);
            this._ButtonsTableLayoutPanel.Controls.Add(this._OKButton, 1, 1);
            this._ButtonsTableLayoutPanel.Controls.Add(this._PanelDivider, 0, 0);
            this._ButtonsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ButtonsTableLayoutPanel.Location = new System.Drawing.Point(0, 151);
            this._ButtonsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._ButtonsTableLayoutPanel.Name = "_ButtonsTableLayoutPanel";
            this._ButtonsTableLayoutPanel.RowCount = 2;
            this._ButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ButtonsTableLayoutPanel.Size = new System.Drawing.Size(267, 249);
            this._ButtonsTableLayoutPanel.TabIndex = 6;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(196, 221);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
            this._CancelButton.Size = new System.Drawing.Size(68, 25);
            this._CancelButton.TabIndex = 1;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._OKButton.AutoSize = true;
            this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OKButton.Location = new System.Drawing.Point(122, 221);
            this._OKButton.MinimumSize = new System.Drawing.Size(68, 25);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(1);
            this._OKButton.Size = new System.Drawing.Size(68, 25);
            this._OKButton.TabIndex = 2;
            this._OKButton.Text = "&OK";
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _PanelDivider
            // 
            this._PanelDivider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._PanelDivider.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ButtonsTableLayoutPanel.SetColumnSpan(this._PanelDivider, 3);
            this._PanelDivider.Location = new System.Drawing.Point(3, 10);
            this._PanelDivider.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this._PanelDivider.Name = "_PanelDivider";
            this._PanelDivider.Size = new System.Drawing.Size(261, 4);
            this._PanelDivider.TabIndex = 0;
            // 
            // _LabelCurrentPassword
            // 
            this._LabelCurrentPassword.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelCurrentPassword.AutoSize = true;
            this._LabelCurrentPassword.Location = new System.Drawing.Point(4, 6);
            this._LabelCurrentPassword.Name = "_LabelCurrentPassword";
            this._LabelCurrentPassword.Size = new System.Drawing.Size(93, 13);
            this._LabelCurrentPassword.TabIndex = 0;
            this._LabelCurrentPassword.Text = "Current Password:";
            // 
            // _CurrentPasswordTextBox
            // 
            this._CurrentPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._CurrentPasswordTextBox.Location = new System.Drawing.Point(103, 3);
            this._CurrentPasswordTextBox.MaxLength = 50;
            this._CurrentPasswordTextBox.Name = "_CurrentPasswordTextBox";
            this._CurrentPasswordTextBox.Size = new System.Drawing.Size(161, 20);
            this._CurrentPasswordTextBox.TabIndex = 1;
            this._CurrentPasswordTextBox.UseSystemPasswordChar = true;
            this._CurrentPasswordTextBox.Enter += new System.EventHandler(this._PasswordTextBoxes_Enter);
            // 
            // _PasswordRulesLabel
            // 
            this._PasswordRulesLabel.AutoSize = true;
            this._PasswordRulesLabel.BackColor = System.Drawing.SystemColors.Info;
            this._PasswordRulesLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._tableLayoutPanel.SetColumnSpan(this._PasswordRulesLabel, 2);
            this._PasswordRulesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PasswordRulesLabel.Location = new System.Drawing.Point(3, 81);
            this._PasswordRulesLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this._PasswordRulesLabel.Name = "_PasswordRulesLabel";
            this._PasswordRulesLabel.Size = new System.Drawing.Size(261, 67);
            this._PasswordRulesLabel.TabIndex = 7;
            this._PasswordRulesLabel.Text = "Password Rules:\r\n* Minimum 8 character length\r\n* Standard Windows Characters\r\n* Expires every 90 days\r\n* Cannot reuse for 1 year";
            // 
            // UserPasswordChangeForm
            // 
            this.AcceptButton = this._OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(262, 400);
            this.Controls.Add(this._tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.user_edit_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserPasswordChangeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Password";
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this._ButtonsTableLayoutPanel.ResumeLayout(false);
            this._ButtonsTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private System.Windows.Forms.TextBox _NewPasswordTextBox;
        private System.Windows.Forms.Label _LabelNewPassword;
        private System.Windows.Forms.Label _LabelPasswordConfirm;
        private System.Windows.Forms.TextBox _PasswordConfirmTextBox;
        private System.Windows.Forms.TableLayoutPanel _ButtonsTableLayoutPanel;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Panel _PanelDivider;
        private System.Windows.Forms.Label _LabelCurrentPassword;
        private System.Windows.Forms.TextBox _CurrentPasswordTextBox;
        private Label _PasswordRulesLabel;
    }
}
