namespace VELVATEC.Roadsoft.Core.Filter
{
    partial class FilterBuilderForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVATEC.Roadsoft.Core.Filter.FilterBuilderForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._FilterBuilderControl = new VELVATEC.Roadsoft.Core.Filter.FilterBuilderControl();
            this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this._ApplyStartupFilterButton = new System.Windows.Forms.Button();
            this._ApplyFilterButton = new System.Windows.Forms.Button();
            this._AppendSelectionButton = new System.Windows.Forms.Button();
            this._ReplaceSelectionButton = new System.Windows.Forms.Button();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            this._TableLayoutPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._FilterBuilderControl, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelButtons, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(846, 703);
            this._TableLayoutPanel.TabIndex = 1;
            // 
            // _FilterBuilderControl
            // 
            this._FilterBuilderControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FilterBuilderControl.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._FilterBuilderControl.Location = new System.Drawing.Point(3, 4);
            this._FilterBuilderControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._FilterBuilderControl.Name = "_FilterBuilderControl";
            this._FilterBuilderControl.Size = new System.Drawing.Size(840, 617);
            this._FilterBuilderControl.TabIndex = 0;
            // 
            // _TableLayoutPanelButtons
            // 
            this._TableLayoutPanelButtons.AutoSize = true;
            this._TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelButtons.ColumnCount = 3;
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.Controls.Add(this._ApplyStartupFilterButton, 0, 2);
            this._TableLayoutPanelButtons.Controls.Add(this._ApplyFilterButton, 0, 1);
            this._TableLayoutPanelButtons.Controls.Add(this._AppendSelectionButton, 1, 1);
            this._TableLayoutPanelButtons.Controls.Add(this._ReplaceSelectionButton, 2, 1);
            this._TableLayoutPanelButtons.Controls.Add(this._DividerPanel, 0, 0);
            this._TableLayoutPanelButtons.Controls.Add(this._OKButton, 1, 2);
            this._TableLayoutPanelButtons.Controls.Add(this._CancelButton, 2, 2);
            this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelButtons.Location = new System.Drawing.Point(3, 628);
            this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
            this._TableLayoutPanelButtons.RowCount = 3;
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.57143F));
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelButtons.Size = new System.Drawing.Size(840, 72);
            this._TableLayoutPanelButtons.TabIndex = 1;
            // 
            // _ApplyStartupFilterButton
            // 
            this._ApplyStartupFilterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ApplyStartupFilterButton.AutoSize = true;
            this._ApplyStartupFilterButton.Location = new System.Drawing.Point(435, 44);
            this._ApplyStartupFilterButton.Name = "_ApplyStartupFilterButton";
            this._ApplyStartupFilterButton.Padding = new System.Windows.Forms.Padding(1);
            this._ApplyStartupFilterButton.Size = new System.Drawing.Size(137, 25);
            this._ApplyStartupFilterButton.TabIndex = 6;
            this._ApplyStartupFilterButton.Text = "Apply as Startup Filter";
            this._ApplyStartupFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplyStartupFilterButton.UseVisualStyleBackColor = true;
            this._ApplyStartupFilterButton.Visible = false;
            this._ApplyStartupFilterButton.Click += new System.EventHandler(this._ApplyFilterButton_Click);
            // 
            // _ApplyFilterButton
            // 
            this._ApplyFilterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ApplyFilterButton.AutoSize = true;
            this._ApplyFilterButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ApplyFilterButton.Location = new System.Drawing.Point(472, 13);
            this._ApplyFilterButton.Name = "_ApplyFilterButton";
            this._ApplyFilterButton.Padding = new System.Windows.Forms.Padding(1);
            this._ApplyFilterButton.Size = new System.Drawing.Size(100, 25);
            this._ApplyFilterButton.TabIndex = 0;
            this._ApplyFilterButton.Text = "Apply as Filter";
            this._ApplyFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ApplyFilterButton.UseVisualStyleBackColor = true;
            this._ApplyFilterButton.Click += new System.EventHandler(this._ApplyFilterButton_Click);
            // 
            // _AppendSelectionButton
            // 
            this._AppendSelectionButton.AutoSize = true;
            this._AppendSelectionButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AppendSelectionButton.Location = new System.Drawing.Point(578, 13);
            this._AppendSelectionButton.Name = "_AppendSelectionButton";
            this._AppendSelectionButton.Padding = new System.Windows.Forms.Padding(1);
            this._AppendSelectionButton.Size = new System.Drawing.Size(131, 25);
            this._AppendSelectionButton.TabIndex = 1;
            this._AppendSelectionButton.Text = "Append to Selection";
            this._AppendSelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AppendSelectionButton.UseVisualStyleBackColor = true;
            this._AppendSelectionButton.Click += new System.EventHandler(this._ApplySelectionButton_Click);
            // 
            // _ReplaceSelectionButton
            // 
            this._ReplaceSelectionButton.AutoSize = true;
            this._ReplaceSelectionButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ReplaceSelectionButton.Location = new System.Drawing.Point(715, 13);
            this._ReplaceSelectionButton.Name = "_ReplaceSelectionButton";
            this._ReplaceSelectionButton.Padding = new System.Windows.Forms.Padding(1);
            this._ReplaceSelectionButton.Size = new System.Drawing.Size(122, 25);
            this._ReplaceSelectionButton.TabIndex = 2;
            this._ReplaceSelectionButton.Text = "Replace Selection";
            this._ReplaceSelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ReplaceSelectionButton.UseVisualStyleBackColor = true;
            this._ReplaceSelectionButton.Click += new System.EventHandler(this._ApplySelectionButton_Click);
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanelButtons.SetColumnSpan(this._DividerPanel, 3);
            this._DividerPanel.Location = new System.Drawing.Point(3, 3);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(834, 4);
            this._DividerPanel.TabIndex = 3;
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._OKButton.AutoSize = true;
            this._OKButton.Location = new System.Drawing.Point(641, 44);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(1);
            this._OKButton.Size = new System.Drawing.Size(68, 25);
            this._OKButton.TabIndex = 4;
            this._OKButton.Text = "OK";
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.Location = new System.Drawing.Point(769, 44);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
            this._CancelButton.Size = new System.Drawing.Size(68, 25);
            this._CancelButton.TabIndex = 5;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // FilterBuilderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 703);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.filter_icon;
            this.MinimizeBox = false;
            this.Name = "FilterBuilderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FilterBuilderForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FilterBuilderForm_FormClosing);
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._TableLayoutPanelButtons.ResumeLayout(false);
            this._TableLayoutPanelButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private FilterBuilderControl _FilterBuilderControl;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelButtons;
        private System.Windows.Forms.Button _ApplyFilterButton;
        private System.Windows.Forms.Button _AppendSelectionButton;
        private System.Windows.Forms.Button _ReplaceSelectionButton;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _ApplyStartupFilterButton;
    }
}
