namespace VELVATEC.Roadsoft.Bridge
{
    partial class FindBridgeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanelSearch = new System.Windows.Forms.TableLayoutPanel();
            this._LabelSearchBy = new System.Windows.Forms.Label();
            this._SearchByComboBox = new System.Windows.Forms.ComboBox();
            this._SearchTextBox = new System.Windows.Forms.TextBox();
            this._SearchButton = new System.Windows.Forms.Button();
            this._FindFeatureControl = new VELVATEC.Roadsoft.Core.FindFeatureControl();
            this._SearchOptionComboBox = new System.Windows.Forms.ComboBox();
            this._SearchOptionHintLabel = new System.Windows.Forms.Label();
            this._TableLayoutPanel.SuspendLayout();
            this._TableLayoutPanelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelSearch, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._FindFeatureControl, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(692, 360);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _TableLayoutPanelSearch
            // 
            this._TableLayoutPanelSearch.AutoSize = true;
            this._TableLayoutPanelSearch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelSearch.ColumnCount = 4;
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this._TableLayoutPanelSearch.Controls.Add(this._SearchOptionHintLabel, 0, 2);
            this._TableLayoutPanelSearch.Controls.Add(this._LabelSearchBy, 0, 0);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchByComboBox, 0, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchTextBox, 1, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchButton, 3, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchOptionComboBox, 2, 1);
            this._TableLayoutPanelSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelSearch.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelSearch.Name = "_TableLayoutPanelSearch";
            this._TableLayoutPanelSearch.RowCount = 3;
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelSearch.Size = new System.Drawing.Size(686, 55);
            this._TableLayoutPanelSearch.TabIndex = 0;
            // 
            // _LabelSearchBy
            // 
            this._LabelSearchBy.AutoSize = true;
            this._LabelSearchBy.Location = new System.Drawing.Point(3, 0);
            this._LabelSearchBy.Name = "_LabelSearchBy";
            this._LabelSearchBy.Size = new System.Drawing.Size(59, 13);
            this._LabelSearchBy.TabIndex = 0;
            this._LabelSearchBy.Text = "Search By:";
            // 
            // _SearchByComboBox
            // 
            this._SearchByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SearchByComboBox.FormattingEnabled = true;
            this._SearchByComboBox.Location = new System.Drawing.Point(3, 16);
            this._SearchByComboBox.Name = "_SearchByComboBox";
            this._SearchByComboBox.Size = new System.Drawing.Size(118, 21);
            this._SearchByComboBox.TabIndex = 1;
            this._SearchByComboBox.TabStop = false;
            this._SearchByComboBox.SelectedIndexChanged += new System.EventHandler(this._SearchByComboBox_SelectedIndexChanged);
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._SearchTextBox.Location = new System.Drawing.Point(127, 17);
            this._SearchTextBox.MaxLength = 255;
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.Size = new System.Drawing.Size(191, 20);
            this._SearchTextBox.TabIndex = 2;
            this._SearchTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._SearchTextBox_KeyDown);
            this._SearchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._SearchTextBox_KeyPress);
            // 
            // _SearchButton
            // 
            this._SearchButton.AutoSize = true;
            this._SearchButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SearchButton.Location = new System.Drawing.Point(448, 16);
            this._SearchButton.Name = "_SearchButton";
            this._SearchButton.Size = new System.Drawing.Size(67, 23);
            this._SearchButton.TabIndex = 3;
            this._SearchButton.TabStop = false;
            this._SearchButton.Text = "Search";
            this._SearchButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SearchButton.UseVisualStyleBackColor = true;
            this._SearchButton.Click += new System.EventHandler(this._SearchButton_Click);
            // 
            // _FindFeatureControl
            // 
            this._FindFeatureControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FindFeatureControl.Location = new System.Drawing.Point(3, 64);
            this._FindFeatureControl.Name = "_FindFeatureControl";
            this._FindFeatureControl.Size = new System.Drawing.Size(686, 293);
            this._FindFeatureControl.TabIndex = 1;
            this._FindFeatureControl.TabStop = false;
            // 
            // _SearchOptionComboBox
            // 
            this._SearchOptionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SearchOptionComboBox.FormattingEnabled = true;
            this._SearchOptionComboBox.Location = new System.Drawing.Point(324, 16);
            this._SearchOptionComboBox.Name = "_SearchOptionComboBox";
            this._SearchOptionComboBox.Size = new System.Drawing.Size(118, 21);
            this._SearchOptionComboBox.TabIndex = 5;
            this._SearchOptionComboBox.TabStop = false;
            this._SearchOptionComboBox.SelectedIndexChanged += new System.EventHandler(this._SearchOptionComboBox_SelectedIndexChanged);
            // 
            // _SearchOptionHintLabel
            // 
            this._SearchOptionHintLabel.AutoSize = true;
            this._TableLayoutPanelSearch.SetColumnSpan(this._SearchOptionHintLabel, 4);
            this._SearchOptionHintLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this._SearchOptionHintLabel.Location = new System.Drawing.Point(3, 42);
            this._SearchOptionHintLabel.Name = "_SearchOptionHintLabel";
            this._SearchOptionHintLabel.Size = new System.Drawing.Size(35, 13);
            this._SearchOptionHintLabel.TabIndex = 6;
            this._SearchOptionHintLabel.Text = "label1";
            // 
            // FindBridgeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 360);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = Properties.Resources.find_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindBridgeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bridge Search";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._TableLayoutPanelSearch.ResumeLayout(false);
            this._TableLayoutPanelSearch.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelSearch;
        private System.Windows.Forms.Label _LabelSearchBy;
        private System.Windows.Forms.ComboBox _SearchByComboBox;
        private System.Windows.Forms.TextBox _SearchTextBox;
        private System.Windows.Forms.Button _SearchButton;
        private VELVATEC.Roadsoft.Core.FindFeatureControl _FindFeatureControl;
        private System.Windows.Forms.ComboBox _SearchOptionComboBox;
        private System.Windows.Forms.Label _SearchOptionHintLabel;
    }
}
