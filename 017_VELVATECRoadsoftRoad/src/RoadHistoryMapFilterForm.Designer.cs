namespace VELVATEC.Roadsoft.Road
{
    partial class RoadHistoryMapFilterForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoadHistoryMapFilterForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SelectFilterButton = new System.Windows.Forms.Button();
            this._FilterNameTextBox = new System.Windows.Forms.TextBox();
            this.lblFr = new System.Windows.Forms.Label();
            this._Cancel = new System.Windows.Forms.Button();
            this._Run = new System.Windows.Forms.Button();
            this._DatePicker = new System.Windows.Forms.DateTimePicker();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 5;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._SelectFilterButton, 2, 1);
            this._TableLayoutPanel.Controls.Add(this._FilterNameTextBox, 0, 1);
            this._TableLayoutPanel.Controls.Add(this.lblFr, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Cancel, 4, 2);
            this._TableLayoutPanel.Controls.Add(this._Run, 3, 2);
            this._TableLayoutPanel.Controls.Add(this._DatePicker, 1, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(598, 109);
            this._TableLayoutPanel.TabIndex = 8;
            // 
            // _SelectFilterButton
            // 
            this._SelectFilterButton.AutoSize = true;
            this._SelectFilterButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SelectFilterButton.Location = new System.Drawing.Point(415, 39);
            this._SelectFilterButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SelectFilterButton.Name = "_SelectFilterButton";
            this._SelectFilterButton.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this._SelectFilterButton.Size = new System.Drawing.Size(10, 12);
            this._SelectFilterButton.TabIndex = 14;
            this._SelectFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SelectFilterButton.UseVisualStyleBackColor = true;
            this._SelectFilterButton.Click += new System.EventHandler(this._SelectFilterButton_Click);
            // 
            // _FilterNameTextBox
            // 
            this._FilterNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._TableLayoutPanel.SetColumnSpan(this._FilterNameTextBox, 2);
            this._FilterNameTextBox.Location = new System.Drawing.Point(3, 39);
            this._FilterNameTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._FilterNameTextBox.Name = "_FilterNameTextBox";
            this._FilterNameTextBox.ReadOnly = true;
            this._FilterNameTextBox.Size = new System.Drawing.Size(406, 25);
            this._FilterNameTextBox.TabIndex = 13;
            this._FilterNameTextBox.Text = "{Select filter} -->";
            // 
            // lblFr
            // 
            this.lblFr.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFr.AutoSize = true;
            this.lblFr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFr.Location = new System.Drawing.Point(3, 11);
            this.lblFr.Name = "lblFr";
            this.lblFr.Size = new System.Drawing.Size(95, 13);
            this.lblFr.TabIndex = 1;
            this.lblFr.Text = "Historical Date:";
            this.lblFr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _Cancel
            // 
            this._Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._Cancel.AutoSize = true;
            this._Cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Cancel.Location = new System.Drawing.Point(516, 72);
            this._Cancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Cancel.Name = "_Cancel";
            this._Cancel.Padding = new System.Windows.Forms.Padding(1);
            this._Cancel.Size = new System.Drawing.Size(79, 31);
            this._Cancel.TabIndex = 3;
            this._Cancel.Text = "Cancel";
            this._Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._Cancel.UseVisualStyleBackColor = true;
            this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
            // 
            // _Run
            // 
            this._Run.AutoSize = true;
            this._Run.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Run.Location = new System.Drawing.Point(431, 72);
            this._Run.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Run.Name = "_Run";
            this._Run.Padding = new System.Windows.Forms.Padding(1);
            this._Run.Size = new System.Drawing.Size(79, 31);
            this._Run.TabIndex = 2;
            this._Run.Text = "Run";
            this._Run.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._Run.UseVisualStyleBackColor = true;
            this._Run.Click += new System.EventHandler(this._Run_Click);
            // 
            // _DatePicker
            // 
            this._DatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._DatePicker.Location = new System.Drawing.Point(104, 5);
            this._DatePicker.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._DatePicker.Name = "_DatePicker";
            this._DatePicker.Size = new System.Drawing.Size(138, 25);
            this._DatePicker.TabIndex = 12;
            // 
            // RoadHistoryMapFilterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 109);
            this.Controls.Add(this._TableLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.roadhistory16_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RoadHistoryMapFilterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Road Rating History Map Filter";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RoadHistoryMapFilterForm_FormClosed);
            this.Load += new System.EventHandler(this.RoadHistoryMapFilterForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.TextBox _FilterNameTextBox;
        private System.Windows.Forms.Label lblFr;
        private System.Windows.Forms.Button _Cancel;
        private System.Windows.Forms.Button _Run;
        private System.Windows.Forms.DateTimePicker _DatePicker;
        private System.Windows.Forms.Button _SelectFilterButton;
    }
}
