namespace VELVATEC.Roadsoft.Map
{
    partial class SplashForm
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
            this._SplashImage = new System.Windows.Forms.PictureBox();
            this._DebugContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copySplashImageURLToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gimmeAnotherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this._CopyrightLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._SplashImage)).BeginInit();
            this._DebugContextMenuStrip.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SplashImage
            // 
            this._SplashImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(164)))));
            this._SplashImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplashImage.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.RS_Splash_Screen;
            this._SplashImage.Location = new System.Drawing.Point(9, 10);
            this._SplashImage.Margin = new System.Windows.Forms.Padding(9, 10, 9, 10);
            this._SplashImage.Name = "_SplashImage";
            this._SplashImage.Size = new System.Drawing.Size(2424, 2122);
            this._SplashImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._SplashImage.TabIndex = 0;
            this._SplashImage.TabStop = false;
            // 
            // _DebugContextMenuStrip
            // 
            this._DebugContextMenuStrip.ImageScalingSize = new System.Drawing.Size(40, 40);
            this._DebugContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copySplashImageURLToClipboardToolStripMenuItem,
            this.gimmeAnotherToolStripMenuItem});
            this._DebugContextMenuStrip.Name = "_DebugContextMenuStrip";
            this._DebugContextMenuStrip.Size = new System.Drawing.Size(611, 100);
            // 
            // copySplashImageURLToClipboardToolStripMenuItem
            // 
            this.copySplashImageURLToClipboardToolStripMenuItem.Name = "copySplashImageURLToClipboardToolStripMenuItem";
            this.copySplashImageURLToClipboardToolStripMenuItem.Size = new System.Drawing.Size(610, 48);
            this.copySplashImageURLToClipboardToolStripMenuItem.Text = "Copy Splash Image URL to Clipboard";
            this.copySplashImageURLToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copySplashImageURLToClipboardToolStripMenuItem_Click);
            // 
            // gimmeAnotherToolStripMenuItem
            // 
            this.gimmeAnotherToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.arrow_refresh_small;
            this.gimmeAnotherToolStripMenuItem.Name = "gimmeAnotherToolStripMenuItem";
            this.gimmeAnotherToolStripMenuItem.Size = new System.Drawing.Size(610, 48);
            this.gimmeAnotherToolStripMenuItem.Text = "Gimme another";
            this.gimmeAnotherToolStripMenuItem.Click += new System.EventHandler(this.gimmeAnotherToolStripMenuItem_Click);
            // 
            // _SuperTooltip
            // 
            this._SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            this._SuperTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(164)))));
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CopyrightLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 2142);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(3, 0, 42, 0);
            this.statusStrip1.Size = new System.Drawing.Size(2442, 54);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // _CopyrightLabel
            // 
            this._CopyrightLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(164)))));
            this._CopyrightLabel.ForeColor = System.Drawing.Color.White;
            this._CopyrightLabel.Name = "_CopyrightLabel";
            this._CopyrightLabel.Size = new System.Drawing.Size(2397, 41);
            this._CopyrightLabel.Spring = true;
            this._CopyrightLabel.Text = "_CopyrightLabel";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(164)))));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._SplashImage, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(9, 10, 9, 10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(2442, 2142);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(18F, 45F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(84)))), ((int)(((byte)(164)))));
            this.ClientSize = new System.Drawing.Size(2442, 2196);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::VELVATEC.Roadsoft.Map.Properties.Resources.RSIcon;
            this.Margin = new System.Windows.Forms.Padding(9, 10, 9, 10);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.Opacity = 0.85D;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Roadsoft";
            this.Load += new System.EventHandler(this.SplashForm_Load);
            this.Shown += new System.EventHandler(this.SplashForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._SplashImage)).EndInit();
            this._DebugContextMenuStrip.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.PictureBox _SplashImage;
        internal C1.Win.C1SuperTooltip.C1SuperTooltip _SuperTooltip;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel _CopyrightLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ContextMenuStrip _DebugContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copySplashImageURLToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gimmeAnotherToolStripMenuItem;
    }
}
