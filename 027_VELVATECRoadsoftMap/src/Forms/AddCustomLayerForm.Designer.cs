namespace VELVATEC.Roadsoft.Map.Forms
{
    partial class AddCustomLayerForm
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
            this._MainPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this._CustomLayerNameTextBox = new System.Windows.Forms.TextBox();
            this._AppearancePreviewPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this._IconPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CreatePanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CreateButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ButonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._AcceptButton = new System.Windows.Forms.Button();
            this._MainPanel.SuspendLayout();
            this._AppearancePreviewPanel.SuspendLayout();
            this._CreatePanel.SuspendLayout();
            this._ButonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _MainPanel
            // 
            this._MainPanel.AutoSize = true;
            this._MainPanel.ColumnCount = 3;
            this._MainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._MainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._MainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._MainPanel.Controls.Add(this.label1, 0, 0);
            this._MainPanel.Controls.Add(this.panel3, 0, 1);
            this._MainPanel.Controls.Add(this.label2, 0, 2);
            this._MainPanel.Controls.Add(this.label3, 0, 4);
            this._MainPanel.Controls.Add(this.panel4, 0, 3);
            this._MainPanel.Controls.Add(this.panel5, 0, 6);
            this._MainPanel.Controls.Add(this._CustomLayerNameTextBox, 1, 0);
            this._MainPanel.Controls.Add(this._AppearancePreviewPanel, 1, 4);
            this._MainPanel.Controls.Add(this.button2, 1, 5);
            this._MainPanel.Controls.Add(this._IconPanel, 1, 2);
            this._MainPanel.Controls.Add(this._ButonPanel, 2, 7);
            this._MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MainPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this._MainPanel.Location = new System.Drawing.Point(0, 0);
            this._MainPanel.Name = "_MainPanel";
            this._MainPanel.Padding = new System.Windows.Forms.Padding(10);
            this._MainPanel.RowCount = 8;
            this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this._MainPanel.Size = new System.Drawing.Size(513, 260);
            this._MainPanel.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(13, 10);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.label1.Size = new System.Drawing.Size(73, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.AutoSize = true;
            this.panel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._MainPanel.SetColumnSpan(this.panel3, 3);
            this.panel3.Location = new System.Drawing.Point(13, 39);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(489, 4);
            this.panel3.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(13, 46);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Layer Icon:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(13, 69);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.label3.Size = new System.Drawing.Size(73, 94);
            this.label3.TabIndex = 3;
            this.label3.Text = "Appearance:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.AutoSize = true;
            this.panel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._MainPanel.SetColumnSpan(this.panel4, 3);
            this.panel4.Location = new System.Drawing.Point(13, 62);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(489, 4);
            this.panel4.TabIndex = 4;
            // 
            // panel5
            // 
            this.panel5.AutoSize = true;
            this.panel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._MainPanel.SetColumnSpan(this.panel5, 3);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(13, 195);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(489, 4);
            this.panel5.TabIndex = 5;
            // 
            // _CustomLayerNameTextBox
            // 
            this._MainPanel.SetColumnSpan(this._CustomLayerNameTextBox, 2);
            this._CustomLayerNameTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CustomLayerNameTextBox.Location = new System.Drawing.Point(92, 13);
            this._CustomLayerNameTextBox.Name = "_CustomLayerNameTextBox";
            this._CustomLayerNameTextBox.Size = new System.Drawing.Size(410, 20);
            this._CustomLayerNameTextBox.TabIndex = 7;
            // 
            // _AppearancePreviewPanel
            // 
            this._AppearancePreviewPanel.AutoSize = true;
            this._AppearancePreviewPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AppearancePreviewPanel.ColumnCount = 3;
            this._AppearancePreviewPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this._AppearancePreviewPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this._AppearancePreviewPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this._AppearancePreviewPanel.Controls.Add(this.label4, 0, 0);
            this._AppearancePreviewPanel.Controls.Add(this.label5, 2, 0);
            this._AppearancePreviewPanel.Location = new System.Drawing.Point(92, 72);
            this._AppearancePreviewPanel.Name = "_AppearancePreviewPanel";
            this._AppearancePreviewPanel.RowCount = 2;
            this._AppearancePreviewPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AppearancePreviewPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this._AppearancePreviewPanel.Size = new System.Drawing.Size(155, 88);
            this._AppearancePreviewPanel.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label4.Location = new System.Drawing.Point(3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Unselected";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label5.Location = new System.Drawing.Point(83, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Selected";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // button2
            // 
            this.button2.AutoSize = true;
            this.button2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button2.Dock = System.Windows.Forms.DockStyle.Top;
            this.button2.Location = new System.Drawing.Point(92, 166);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(155, 23);
            this.button2.TabIndex = 8;
            this.button2.Text = "Change";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.CustomAppearanceButton_Clicked);
            // 
            // _IconPanel
            // 
            this._IconPanel.AutoSize = true;
            this._IconPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._MainPanel.SetColumnSpan(this._IconPanel, 2);
            this._IconPanel.Location = new System.Drawing.Point(92, 49);
            this._IconPanel.Name = "_IconPanel";
            this._IconPanel.Size = new System.Drawing.Size(0, 0);
            this._IconPanel.TabIndex = 12;
            // 
            // _CreatePanel
            // 
            this._CreatePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CreatePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CreatePanel.Controls.Add(this._CreateButton);
            this._CreatePanel.Controls.Add(this._CancelButton);
            this._CreatePanel.Location = new System.Drawing.Point(3, 3);
            this._CreatePanel.Name = "_CreatePanel";
            this._CreatePanel.Size = new System.Drawing.Size(162, 29);
            this._CreatePanel.TabIndex = 11;
            // 
            // _CreateButton
            // 
            this._CreateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CreateButton.Location = new System.Drawing.Point(3, 3);
            this._CreateButton.Name = "_CreateButton";
            this._CreateButton.Size = new System.Drawing.Size(75, 23);
            this._CreateButton.TabIndex = 6;
            this._CreateButton.Text = "Create";
            this._CreateButton.UseVisualStyleBackColor = true;
            this._CreateButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.Location = new System.Drawing.Point(84, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(75, 23);
            this._CancelButton.TabIndex = 7;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this.CancelButtonClicked);
            // 
            // _ButonPanel
            // 
            this._ButonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ButonPanel.AutoSize = true;
            this._ButonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ButonPanel.Controls.Add(this._CreatePanel);
            this._ButonPanel.Controls.Add(this._AcceptButton);
            this._ButonPanel.Location = new System.Drawing.Point(253, 214);
            this._ButonPanel.Name = "_ButonPanel";
            this._ButonPanel.Size = new System.Drawing.Size(249, 35);
            this._ButonPanel.TabIndex = 13;
            // 
            // _AcceptButton
            // 
            this._AcceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._AcceptButton.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.accept;
            this._AcceptButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._AcceptButton.Location = new System.Drawing.Point(171, 9);
            this._AcceptButton.Name = "_AcceptButton";
            this._AcceptButton.Size = new System.Drawing.Size(75, 23);
            this._AcceptButton.TabIndex = 0;
            this._AcceptButton.Text = "Accept";
            this._AcceptButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._AcceptButton.UseVisualStyleBackColor = true;
            this._AcceptButton.Click += new System.EventHandler(this._UpdateButton_Click);
            // 
            // AddCustomLayerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(513, 260);
            this.Controls.Add(this._MainPanel);
            this.Name = "AddCustomLayerForm";
            this.Text = "AddCustomLayerForm";
            this._MainPanel.ResumeLayout(false);
            this._MainPanel.PerformLayout();
            this._AppearancePreviewPanel.ResumeLayout(false);
            this._AppearancePreviewPanel.PerformLayout();
            this._CreatePanel.ResumeLayout(false);
            this._ButonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel _MainPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox _CustomLayerNameTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel _AppearancePreviewPanel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.FlowLayoutPanel _IconPanel;
        private System.Windows.Forms.FlowLayoutPanel _CreatePanel;
        private System.Windows.Forms.Button _CreateButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.FlowLayoutPanel _ButonPanel;
        private System.Windows.Forms.Button _AcceptButton;
    }
}
