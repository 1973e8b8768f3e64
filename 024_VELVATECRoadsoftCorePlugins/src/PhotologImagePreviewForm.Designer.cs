namespace VELVATEC.Roadsoft.Core.Plugins
{
    partial class PhotologImagePreviewForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._PreviewPictureBox = new System.Windows.Forms.PictureBox();
            this._RootTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ViewPLSelectionImageButton = new System.Windows.Forms.Button();
            this._StatusStrip = new System.Windows.Forms.StatusStrip();
            this._StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this._PreviewPictureBox)).BeginInit();
            this._RootTableLayoutPanel.SuspendLayout();
            this._StatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PreviewPictureBox
            // 
            this._PreviewPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._PreviewPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PreviewPictureBox.Location = new System.Drawing.Point(3, 3);
            this._PreviewPictureBox.Name = "_PreviewPictureBox";
            this._PreviewPictureBox.Size = new System.Drawing.Size(278, 208);
            this._PreviewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._PreviewPictureBox.TabIndex = 2;
            this._PreviewPictureBox.TabStop = false;
            // 
            // _RootTableLayoutPanel
            // 
            this._RootTableLayoutPanel.ColumnCount = 1;
            this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._RootTableLayoutPanel.Controls.Add(this._ViewPLSelectionImageButton, 0, 1);
            this._RootTableLayoutPanel.Controls.Add(this._PreviewPictureBox, 0, 0);
            this._RootTableLayoutPanel.Controls.Add(this._StatusStrip, 0, 2);
            this._RootTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RootTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._RootTableLayoutPanel.Name = "_RootTableLayoutPanel";
            this._RootTableLayoutPanel.RowCount = 3;
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.Size = new System.Drawing.Size(284, 262);
            this._RootTableLayoutPanel.TabIndex = 3;
            // 
            // _ViewPLSelectionImageButton
            // 
            this._ViewPLSelectionImageButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._ViewPLSelectionImageButton.AutoSize = true;
            this._ViewPLSelectionImageButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ViewPLSelectionImageButton.Location = new System.Drawing.Point(70, 214);
            this._ViewPLSelectionImageButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this._ViewPLSelectionImageButton.Name = "_ViewPLSelectionImageButton";
            this._ViewPLSelectionImageButton.Size = new System.Drawing.Size(144, 23);
            this._ViewPLSelectionImageButton.TabIndex = 4;
            this._ViewPLSelectionImageButton.Text = "View In External Viewer";
            this._ViewPLSelectionImageButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ViewPLSelectionImageButton.UseVisualStyleBackColor = true;
            this._ViewPLSelectionImageButton.Click += new System.EventHandler(this._ViewPLSelectionImageButton_Click);
            // 
            // _StatusStrip
            // 
            this._StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._StatusLabel});
            this._StatusStrip.Location = new System.Drawing.Point(0, 240);
            this._StatusStrip.Name = "_StatusStrip";
            this._StatusStrip.Size = new System.Drawing.Size(284, 22);
            this._StatusStrip.SizingGrip = false;
            this._StatusStrip.TabIndex = 5;
            // 
            // _StatusLabel
            // 
            this._StatusLabel.Name = "_StatusLabel";
            this._StatusLabel.Size = new System.Drawing.Size(269, 17);
            this._StatusLabel.Spring = true;
            this._StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PhotologImagePreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._RootTableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Core.Plugins.Properties.Resources.images_icon;
            this.Name = "PhotologImagePreviewForm";
            this.Text = "PhotologImagePreviewForm";
            ((System.ComponentModel.ISupportInitialize)(this._PreviewPictureBox)).EndInit();
            this._RootTableLayoutPanel.ResumeLayout(false);
            this._RootTableLayoutPanel.PerformLayout();
            this._StatusStrip.ResumeLayout(false);
            this._StatusStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox _PreviewPictureBox;
        private System.Windows.Forms.TableLayoutPanel _RootTableLayoutPanel;
        private System.Windows.Forms.Button _ViewPLSelectionImageButton;
        private System.Windows.Forms.StatusStrip _StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel _StatusLabel;

    }
}
