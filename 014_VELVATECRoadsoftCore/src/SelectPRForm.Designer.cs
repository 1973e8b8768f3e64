namespace VELVATEC.Roadsoft.Core {
    partial class SelectPRForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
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
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanelSearch = new System.Windows.Forms.TableLayoutPanel();
            this._LabelSearchBy = new System.Windows.Forms.Label();
            this._SearchByComboBox = new System.Windows.Forms.ComboBox();
            this._SearchTextBox = new System.Windows.Forms.TextBox();
            this._SearchButton = new System.Windows.Forms.Button();
            this._TableLayoutPanelJurisdictions = new System.Windows.Forms.TableLayoutPanel();
            this._LabelLimitJurisdictions = new System.Windows.Forms.Label();
            this._JurisdictionSearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
            this._Grid = new System.Windows.Forms.DataGridView();
            this._PRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._PRName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._Jurisdiction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            this._TableLayoutPanelSearch.SuspendLayout();
            this._TableLayoutPanelJurisdictions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelSearch, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Grid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._OKButton, 1, 3);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 2, 3);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 4;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(818, 358);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _TableLayoutPanelSearch
            // 
            this._TableLayoutPanelSearch.AutoSize = true;
            this._TableLayoutPanelSearch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelSearch.ColumnCount = 4;
            this._TableLayoutPanel.SetColumnSpan(this._TableLayoutPanelSearch, 3);
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelSearch.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelSearch.Controls.Add(this._LabelSearchBy, 0, 0);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchByComboBox, 0, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchTextBox, 1, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._SearchButton, 2, 1);
            this._TableLayoutPanelSearch.Controls.Add(this._TableLayoutPanelJurisdictions, 0, 2);
            this._TableLayoutPanelSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelSearch.Location = new System.Drawing.Point(3, 3);
            this._TableLayoutPanelSearch.Name = "_TableLayoutPanelSearch";
            this._TableLayoutPanelSearch.RowCount = 3;
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelSearch.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelSearch.Size = new System.Drawing.Size(812, 76);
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
            this._SearchByComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SearchByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SearchByComboBox.FormattingEnabled = true;
            this._SearchByComboBox.Location = new System.Drawing.Point(3, 18);
            this._SearchByComboBox.Name = "_SearchByComboBox";
            this._SearchByComboBox.Size = new System.Drawing.Size(121, 21);
            this._SearchByComboBox.TabIndex = 1;
            this._SearchByComboBox.TabStop = false;
            this._SearchByComboBox.SelectedIndexChanged += new System.EventHandler(this._SearchByComboBox_SelectedIndexChanged);
            // 
            // _SearchTextBox
            // 
            this._SearchTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SearchTextBox.Location = new System.Drawing.Point(130, 18);
            this._SearchTextBox.Name = "_SearchTextBox";
            this._SearchTextBox.Size = new System.Drawing.Size(338, 20);
            this._SearchTextBox.TabIndex = 2;
            this._SearchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._SearchTextBox_KeyPress);
            this._SearchTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this._SearchTextBox_KeyUp);
            // 
            // _SearchButton
            // 
            this._SearchButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SearchButton.AutoSize = true;
            this._SearchButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SearchButton.Location = new System.Drawing.Point(474, 16);
            this._SearchButton.Name = "_SearchButton";
            this._SearchButton.Padding = new System.Windows.Forms.Padding(1);
            this._SearchButton.Size = new System.Drawing.Size(69, 25);
            this._SearchButton.TabIndex = 3;
            this._SearchButton.Text = "Search";
            this._SearchButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SearchButton.UseVisualStyleBackColor = true;
            this._SearchButton.Click += new System.EventHandler(this._SearchButton_Click);
            // 
            // _TableLayoutPanelJurisdictions
            // 
            this._TableLayoutPanelJurisdictions.AutoSize = true;
            this._TableLayoutPanelJurisdictions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelJurisdictions.ColumnCount = 2;
            this._TableLayoutPanelSearch.SetColumnSpan(this._TableLayoutPanelJurisdictions, 4);
            this._TableLayoutPanelJurisdictions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelJurisdictions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this._TableLayoutPanelJurisdictions.Controls.Add(this._LabelLimitJurisdictions, 0, 0);
            this._TableLayoutPanelJurisdictions.Controls.Add(this._JurisdictionSearchTextBox, 1, 0);
            this._TableLayoutPanelJurisdictions.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelJurisdictions.Location = new System.Drawing.Point(3, 47);
            this._TableLayoutPanelJurisdictions.Name = "_TableLayoutPanelJurisdictions";
            this._TableLayoutPanelJurisdictions.RowCount = 1;
            this._TableLayoutPanelJurisdictions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelJurisdictions.Size = new System.Drawing.Size(806, 26);
            this._TableLayoutPanelJurisdictions.TabIndex = 4;
            // 
            // _LabelLimitJurisdictions
            // 
            this._LabelLimitJurisdictions.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._LabelLimitJurisdictions.AutoSize = true;
            this._LabelLimitJurisdictions.Location = new System.Drawing.Point(3, 6);
            this._LabelLimitJurisdictions.Name = "_LabelLimitJurisdictions";
            this._LabelLimitJurisdictions.Size = new System.Drawing.Size(86, 13);
            this._LabelLimitJurisdictions.TabIndex = 0;
            this._LabelLimitJurisdictions.Text = "Limit Jurisdiction:";
            // 
            // _JurisdictionSearchTextBox
            // 
            this._JurisdictionSearchTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._JurisdictionSearchTextBox.Location = new System.Drawing.Point(95, 3);
            this._JurisdictionSearchTextBox.Name = "_JurisdictionSearchTextBox";
            this._JurisdictionSearchTextBox.SearchPrompt = "Limit by County, City, or Township Name";
            this._JurisdictionSearchTextBox.Size = new System.Drawing.Size(370, 20);
            this._JurisdictionSearchTextBox.TabIndex = 1;
            this._SuperTooltip.SetToolTip(this._JurisdictionSearchTextBox, "Enter a City, Township, or County Name to limit<br>\r\nthe result set by jurisdiction" +
        ".<br>\r\n");
            this._JurisdictionSearchTextBox.Search += new System.EventHandler(this._JurisdictionSearchTextBox_Search);
            // 
            // _Grid
            // 
            this._Grid.AllowUserToAddRows = false;
            this._Grid.AllowUserToDeleteRows = false;
            this._Grid.AllowUserToResizeRows = false;
            this._Grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._PRNo,
            this._PRName,
            this._Jurisdiction});
            this._TableLayoutPanel.SetColumnSpan(this._Grid, 3);
            this._Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._Grid.Location = new System.Drawing.Point(3, 85);
            this._Grid.Name = "_Grid";
            this._Grid.ReadOnly = true;
            this._Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._Grid.Size = new System.Drawing.Size(812, 225);
            this._Grid.TabIndex = 1;
            this._Grid.DoubleClick += new System.EventHandler(this._OKButton_Click);
            // 
            // _PRNo
            // 
            this._PRNo.DataPropertyName = "PRNo";
            this._PRNo.HeaderText = "PRNo";
            this._PRNo.Name = "_PRNo";
            this._PRNo.ReadOnly = true;
            this._PRNo.Width = 61;
            // 
            // _PRName
            // 
            this._PRName.DataPropertyName = "Name";
            this._PRName.HeaderText = "Name";
            this._PRName.Name = "_PRName";
            this._PRName.ReadOnly = true;
            this._PRName.Width = 60;
            // 
            // _Jurisdiction
            // 
            this._Jurisdiction.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this._Jurisdiction.DataPropertyName = "Jurisdiction";
            this._Jurisdiction.HeaderText = "Jurisdiction";
            this._Jurisdiction.Name = "_Jurisdiction";
            this._Jurisdiction.ReadOnly = true;
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 3);
            this._DividerPanel.Location = new System.Drawing.Point(3, 316);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(812, 4);
            this._DividerPanel.TabIndex = 2;
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._OKButton.AutoSize = true;
            this._OKButton.Location = new System.Drawing.Point(665, 326);
            this._OKButton.MinimumSize = new System.Drawing.Size(72, 29);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new System.Windows.Forms.Padding(3);
            this._OKButton.Size = new System.Drawing.Size(72, 29);
            this._OKButton.TabIndex = 3;
            this._OKButton.Text = "OK";
            this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(743, 326);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(3);
            this._CancelButton.Size = new System.Drawing.Size(72, 29);
            this._CancelButton.TabIndex = 4;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "PRNo";
            this.dataGridViewTextBoxColumn1.HeaderText = "PRNo";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 61;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn2.HeaderText = "Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 60;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Jurisdiction";
            this.dataGridViewTextBoxColumn3.HeaderText = "Jurisdiction";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // _SuperTooltip
            // 
            this._SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            this._SuperTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            // 
            // SelectPRForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(818, 358);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Core.Properties.Resources.find_icon;
            this.MinimizeBox = false;
            this.Name = "SelectPRForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search for Road";
            this.Load += new System.EventHandler(this.Form_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._TableLayoutPanelSearch.ResumeLayout(false);
            this._TableLayoutPanelSearch.PerformLayout();
            this._TableLayoutPanelJurisdictions.ResumeLayout(false);
            this._TableLayoutPanelJurisdictions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelSearch;
        private System.Windows.Forms.Label _LabelSearchBy;
        private System.Windows.Forms.ComboBox _SearchByComboBox;
        private System.Windows.Forms.TextBox _SearchTextBox;
        private System.Windows.Forms.Button _SearchButton;
        private System.Windows.Forms.DataGridView _Grid;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelJurisdictions;
        private System.Windows.Forms.Label _LabelLimitJurisdictions;
        private DALRINOR.WinForms.Controls.SearchTextBox _JurisdictionSearchTextBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn _PRNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn _PRName;
        private System.Windows.Forms.DataGridViewTextBoxColumn _Jurisdiction;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private C1.Win.C1SuperTooltip.C1SuperTooltip _SuperTooltip;
    }
}
