namespace VELVATEC.Roadsoft.Road
{
    partial class OtherRatingsEditForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.ComboBox _DrainRatingComboBox;
        private System.Windows.Forms.Label _LabelDate;
        private System.Windows.Forms.Label _LabelBase;
        private System.Windows.Forms.Label _LabelDrain;
        private System.Windows.Forms.DateTimePicker _RatingDateDTP;
        private System.Windows.Forms.ComboBox _BaseRatingComboBox;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelButtons;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.Button _DeleteButton;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.Label _LabelRide;
        private System.Windows.Forms.ComboBox _RideRatingComboBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OtherRatingsEditForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DrainRatingComboBox = new System.Windows.Forms.ComboBox();
            this._LabelDate = new System.Windows.Forms.Label();
            this._LabelBase = new System.Windows.Forms.Label();
            this._LabelDrain = new System.Windows.Forms.Label();
            this._RatingDateDTP = new System.Windows.Forms.DateTimePicker();
            this._BaseRatingComboBox = new System.Windows.Forms.ComboBox();
            this._LabelRide = new System.Windows.Forms.Label();
            this._RideRatingComboBox = new System.Windows.Forms.ComboBox();
            this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._TableLayoutPanel.SuspendLayout();
            this._TableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._DrainRatingComboBox, 1, 2);
            this._TableLayoutPanel.Controls.Add(this._LabelDate, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._LabelBase, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._LabelDrain, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._RatingDateDTP, 1, 0);
            this._TableLayoutPanel.Controls.Add(this._BaseRatingComboBox, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._LabelRide, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._RideRatingComboBox, 1, 3);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 5;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(252, 237);
            this._TableLayoutPanel.TabIndex = 3;
            // 
            // _DrainRatingComboBox
            // 
            this._DrainRatingComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._DrainRatingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DrainRatingComboBox.FormattingEnabled = true;
            this._DrainRatingComboBox.Location = new System.Drawing.Point(44, 56);
            this._DrainRatingComboBox.Name = "_DrainRatingComboBox";
            this._DrainRatingComboBox.Size = new System.Drawing.Size(205, 21);
            this._DrainRatingComboBox.TabIndex = 5;
            // 
            // _LabelDate
            // 
            this._LabelDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelDate.AutoSize = true;
            this._LabelDate.Location = new System.Drawing.Point(5, 6);
            this._LabelDate.Name = "_LabelDate";
            this._LabelDate.Size = new System.Drawing.Size(33, 13);
            this._LabelDate.TabIndex = 0;
            this._LabelDate.Text = "Date:";
            // 
            // _LabelBase
            // 
            this._LabelBase.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelBase.AutoSize = true;
            this._LabelBase.Location = new System.Drawing.Point(4, 33);
            this._LabelBase.Name = "_LabelBase";
            this._LabelBase.Size = new System.Drawing.Size(34, 13);
            this._LabelBase.TabIndex = 1;
            this._LabelBase.Text = "Base:";
            // 
            // _LabelDrain
            // 
            this._LabelDrain.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelDrain.AutoSize = true;
            this._LabelDrain.Location = new System.Drawing.Point(3, 60);
            this._LabelDrain.Name = "_LabelDrain";
            this._LabelDrain.Size = new System.Drawing.Size(35, 13);
            this._LabelDrain.TabIndex = 2;
            this._LabelDrain.Text = "Drain:";
            // 
            // _RatingDateDTP
            // 
            this._RatingDateDTP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._RatingDateDTP.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._RatingDateDTP.Location = new System.Drawing.Point(44, 3);
            this._RatingDateDTP.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this._RatingDateDTP.Name = "_RatingDateDTP";
            this._RatingDateDTP.Size = new System.Drawing.Size(205, 20);
            this._RatingDateDTP.TabIndex = 3;
            // 
            // _BaseRatingComboBox
            // 
            this._BaseRatingComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._BaseRatingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._BaseRatingComboBox.FormattingEnabled = true;
            this._BaseRatingComboBox.Location = new System.Drawing.Point(44, 29);
            this._BaseRatingComboBox.Name = "_BaseRatingComboBox";
            this._BaseRatingComboBox.Size = new System.Drawing.Size(205, 21);
            this._BaseRatingComboBox.TabIndex = 4;
            // 
            // _LabelRide
            // 
            this._LabelRide.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._LabelRide.AutoSize = true;
            this._LabelRide.Location = new System.Drawing.Point(6, 87);
            this._LabelRide.Name = "_LabelRide";
            this._LabelRide.Size = new System.Drawing.Size(32, 13);
            this._LabelRide.TabIndex = 6;
            this._LabelRide.Text = "Ride:";
            // 
            // _RideRatingComboBox
            // 
            this._RideRatingComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._RideRatingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._RideRatingComboBox.FormattingEnabled = true;
            this._RideRatingComboBox.Location = new System.Drawing.Point(44, 83);
            this._RideRatingComboBox.Name = "_RideRatingComboBox";
            this._RideRatingComboBox.Size = new System.Drawing.Size(205, 21);
            this._RideRatingComboBox.TabIndex = 7;
            // 
            // _TableLayoutPanelButtons
            // 
            this._TableLayoutPanelButtons.AutoSize = true;
            this._TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelButtons.ColumnCount = 4;
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._TableLayoutPanelButtons.Controls.Add(this._CancelButton, 3, 1);
            this._TableLayoutPanelButtons.Controls.Add(this._SaveButton, 2, 1);
            this._TableLayoutPanelButtons.Controls.Add(this._DeleteButton, 0, 1);
            this._TableLayoutPanelButtons.Controls.Add(this._DividerPanel, 0, 0);
            this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._TableLayoutPanelButtons.Location = new System.Drawing.Point(0, 237);
            this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
            this._TableLayoutPanelButtons.RowCount = 2;
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this._TableLayoutPanelButtons.Size = new System.Drawing.Size(252, 45);
            this._TableLayoutPanelButtons.TabIndex = 2;
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(177, 13);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(3);
            this._CancelButton.Size = new System.Drawing.Size(72, 29);
            this._CancelButton.TabIndex = 0;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _SaveButton
            // 
            this._SaveButton.AutoSize = true;
            this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveButton.Location = new System.Drawing.Point(107, 13);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(3);
            this._SaveButton.Size = new System.Drawing.Size(64, 29);
            this._SaveButton.TabIndex = 1;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _DeleteButton
            // 
            this._DeleteButton.AutoSize = true;
            this._DeleteButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DeleteButton.Location = new System.Drawing.Point(3, 13);
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.Padding = new System.Windows.Forms.Padding(3);
            this._DeleteButton.Size = new System.Drawing.Size(70, 29);
            this._DeleteButton.TabIndex = 2;
            this._DeleteButton.Text = "Delete";
            this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanelButtons.SetColumnSpan(this._DividerPanel, 4);
            this._DividerPanel.Location = new System.Drawing.Point(3, 3);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(246, 4);
            this._DividerPanel.TabIndex = 3;
            // 
            // OtherRatingsEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(252, 282);
            this.Controls.Add(this._TableLayoutPanel);
            this.Controls.Add(this._TableLayoutPanelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OtherRatingsEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add/Edit Other Ratings";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._TableLayoutPanelButtons.ResumeLayout(false);
            this._TableLayoutPanelButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
