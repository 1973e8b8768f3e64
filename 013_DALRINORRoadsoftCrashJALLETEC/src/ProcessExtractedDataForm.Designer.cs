namespace DALRINOR.Roadsoft.Crash.JALLETEC
{
    partial class ProcessExtractedDataForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        private System.Windows.Forms.Label _RecordsToProcessLabel;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _InfoTextBox = new System.Windows.Forms.TextBox();
            _LabelFrom = new System.Windows.Forms.Label();
            _FromDTP = new System.Windows.Forms.DateTimePicker();
            _LabelTo = new System.Windows.Forms.Label();
            _ToDTP = new System.Windows.Forms.DateTimePicker();
            _LabelPassword = new System.Windows.Forms.Label();
            _PasswordTextBox = new System.Windows.Forms.TextBox();
            _DividerPanel = new System.Windows.Forms.Panel();
            _OKButton = new System.Windows.Forms.Button();
            _CancelButton = new System.Windows.Forms.Button();
            _RecordsToProcessLabel = new System.Windows.Forms.Label();
            _TableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.AutoSize = true;
            _TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _TableLayoutPanel.ColumnCount = 3;
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanel.Controls.Add(_InfoTextBox, 0, 0);
            _TableLayoutPanel.Controls.Add(_LabelFrom, 0, 1);
            _TableLayoutPanel.Controls.Add(_FromDTP, 1, 1);
            _TableLayoutPanel.Controls.Add(_LabelTo, 0, 2);
            _TableLayoutPanel.Controls.Add(_ToDTP, 1, 2);
            _TableLayoutPanel.Controls.Add(_LabelPassword, 0, 3);
            _TableLayoutPanel.Controls.Add(_PasswordTextBox, 1, 3);
            _TableLayoutPanel.Controls.Add(_DividerPanel, 0, 5);
            _TableLayoutPanel.Controls.Add(_OKButton, 1, 6);
            _TableLayoutPanel.Controls.Add(_CancelButton, 2, 6);
            _TableLayoutPanel.Controls.Add(_RecordsToProcessLabel, 1, 4);
            _TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 7;
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanel.Size = new System.Drawing.Size(339, 245);
            _TableLayoutPanel.TabIndex = 0;
            // 
            // _InfoTextBox
            // 
            _InfoTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TableLayoutPanel.SetColumnSpan(_InfoTextBox, 3);
            _InfoTextBox.Location = new System.Drawing.Point(3, 3);
            _InfoTextBox.Multiline = true;
            _InfoTextBox.Name = "_InfoTextBox";
            _InfoTextBox.ReadOnly = true;
            _InfoTextBox.Size = new System.Drawing.Size(333, 65);
            _InfoTextBox.TabIndex = 0;
            _InfoTextBox.TabStop = false;
            _InfoTextBox.Text = "This will process prevously extracted Crash data from the Oracle database to updat" +
    "e Roadsoft data and shapes.";
            // 
            // _LabelFrom
            // 
            _LabelFrom.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _LabelFrom.AutoSize = true;
            _LabelFrom.Location = new System.Drawing.Point(3, 78);
            _LabelFrom.Name = "_LabelFrom";
            _LabelFrom.Size = new System.Drawing.Size(72, 17);
            _LabelFrom.TabIndex = 1;
            _LabelFrom.Text = "From Date:";
            // 
            // _FromDTP
            // 
            _FromDTP.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TableLayoutPanel.SetColumnSpan(_FromDTP, 2);
            _FromDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            _FromDTP.Location = new System.Drawing.Point(81, 74);
            _FromDTP.Name = "_FromDTP";
            _FromDTP.Size = new System.Drawing.Size(255, 25);
            _FromDTP.TabIndex = 2;
            // 
            // _LabelTo
            // 
            _LabelTo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _LabelTo.AutoSize = true;
            _LabelTo.Location = new System.Drawing.Point(19, 109);
            _LabelTo.Name = "_LabelTo";
            _LabelTo.Size = new System.Drawing.Size(56, 17);
            _LabelTo.TabIndex = 3;
            _LabelTo.Text = "To Date:";
            // 
            // _ToDTP
            // 
            _ToDTP.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TableLayoutPanel.SetColumnSpan(_ToDTP, 2);
            _ToDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            _ToDTP.Location = new System.Drawing.Point(81, 105);
            _ToDTP.Name = "_ToDTP";
            _ToDTP.Size = new System.Drawing.Size(255, 25);
            _ToDTP.TabIndex = 4;
            // 
            // _LabelPassword
            // 
            _LabelPassword.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _LabelPassword.AutoSize = true;
            _LabelPassword.Location = new System.Drawing.Point(8, 140);
            _LabelPassword.Name = "_LabelPassword";
            _LabelPassword.Size = new System.Drawing.Size(67, 17);
            _LabelPassword.TabIndex = 5;
            _LabelPassword.Text = "Password:";
            // 
            // _PasswordTextBox
            // 
            _PasswordTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _TableLayoutPanel.SetColumnSpan(_PasswordTextBox, 2);
            _PasswordTextBox.Location = new System.Drawing.Point(81, 136);
            _PasswordTextBox.MaxLength = 25;
            _PasswordTextBox.Name = "_PasswordTextBox";
            _PasswordTextBox.Size = new System.Drawing.Size(255, 25);
            _PasswordTextBox.TabIndex = 6;
            _PasswordTextBox.UseSystemPasswordChar = true;
            _PasswordTextBox.Enter += _PasswordTextBox_Enter;
            // 
            // _DividerPanel
            // 
            _DividerPanel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            _TableLayoutPanel.SetColumnSpan(_DividerPanel, 3);
            _DividerPanel.Location = new System.Drawing.Point(3, 188);
            _DividerPanel.Name = "_DividerPanel";
            _DividerPanel.Size = new System.Drawing.Size(333, 4);
            _DividerPanel.TabIndex = 7;
            // 
            // _OKButton
            // 
            _OKButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _OKButton.AutoSize = true;
            _OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _OKButton.Location = new System.Drawing.Point(175, 198);
            _OKButton.MinimumSize = new System.Drawing.Size(74, 29);
            _OKButton.Name = "_OKButton";
            _OKButton.Padding = new System.Windows.Forms.Padding(1);
            _OKButton.Size = new System.Drawing.Size(81, 29);
            _OKButton.TabIndex = 8;
            _OKButton.Text = "Process";
            _OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _OKButton.UseVisualStyleBackColor = true;
            _OKButton.Click += _OKButton_Click;
            // 
            // _CancelButton
            // 
            _CancelButton.AutoSize = true;
            _CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _CancelButton.Location = new System.Drawing.Point(262, 198);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Padding = new System.Windows.Forms.Padding(1);
            _CancelButton.Size = new System.Drawing.Size(74, 29);
            _CancelButton.TabIndex = 9;
            _CancelButton.Text = "Cancel";
            _CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;
            // 
            // _RecordsToProcessLabel
            // 
            _RecordsToProcessLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _RecordsToProcessLabel.AutoSize = true;
            _TableLayoutPanel.SetColumnSpan(_RecordsToProcessLabel, 2);
            _RecordsToProcessLabel.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            _RecordsToProcessLabel.Location = new System.Drawing.Point(163, 164);
            _RecordsToProcessLabel.Name = "_RecordsToProcessLabel";
            _RecordsToProcessLabel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            _RecordsToProcessLabel.Size = new System.Drawing.Size(173, 21);
            _RecordsToProcessLabel.TabIndex = 10;
            _RecordsToProcessLabel.Text = "n records to be processed...";
            // 
            // ProcessExtractedDataForm
            // 
            AcceptButton = _OKButton;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            CancelButton = _CancelButton;
            ClientSize = new System.Drawing.Size(339, 245);
            Controls.Add(_TableLayoutPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProcessExtractedDataForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Process Extracted Crash Data";
            Shown += Form_Shown;
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
