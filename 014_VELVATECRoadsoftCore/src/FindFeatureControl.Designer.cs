namespace VELVATEC.Roadsoft.Core
{
    partial class FindFeatureControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindFeatureControl));
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._TableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this._ZoomCheckBox = new System.Windows.Forms.CheckBox();
            this._SelectButton = new System.Windows.Forms.Button();
            this._SelectionTypeComboBox = new System.Windows.Forms.ComboBox();
            this._StatusStrip = new System.Windows.Forms.StatusStrip();
            this._StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._ResultsGrid = new System.Windows.Forms.DataGridView();
            this._MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ClearSelectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._ZoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            this._TableLayoutPanelButtons.SuspendLayout();
            this._StatusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ResultsGrid)).BeginInit();
            this._MenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Controls.Add(this._TableLayoutPanelButtons, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._ResultsGrid, 0, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(630, 404);
            this._TableLayoutPanel.TabIndex = 1;
            // 
            // _TableLayoutPanelButtons
            // 
            this._TableLayoutPanelButtons.AutoSize = true;
            this._TableLayoutPanelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanelButtons.ColumnCount = 4;
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.18182F));
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanelButtons.Controls.Add(this._ZoomCheckBox, 0, 0);
            this._TableLayoutPanelButtons.Controls.Add(this._SelectButton, 3, 0);
            this._TableLayoutPanelButtons.Controls.Add(this._SelectionTypeComboBox, 2, 0);
            this._TableLayoutPanelButtons.Controls.Add(this._StatusStrip, 0, 1);
            this._TableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanelButtons.Location = new System.Drawing.Point(3, 348);
            this._TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
            this._TableLayoutPanelButtons.RowCount = 2;
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanelButtons.Size = new System.Drawing.Size(624, 53);
            this._TableLayoutPanelButtons.TabIndex = 1;
            // 
            // _ZoomCheckBox
            // 
            this._ZoomCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._ZoomCheckBox.AutoSize = true;
            this._ZoomCheckBox.Enabled = false;
            this._ZoomCheckBox.Location = new System.Drawing.Point(3, 7);
            this._ZoomCheckBox.Name = "_ZoomCheckBox";
            this._ZoomCheckBox.Size = new System.Drawing.Size(112, 17);
            this._ZoomCheckBox.TabIndex = 0;
            this._ZoomCheckBox.Text = "Zoom to Selection";
            this._SuperTooltip.SetToolTip(this._ZoomCheckBox, "If Checked, after clicking the 'Make Selection' button,<br>\r\nthe map will zoom to the current layer's selection.");
            this._ZoomCheckBox.UseVisualStyleBackColor = true;
            // 
            // _SelectButton
            // 
            this._SelectButton.AutoSize = true;
            this._SelectButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SelectButton.Enabled = false;
            this._SelectButton.Location = new System.Drawing.Point(512, 3);
            this._SelectButton.Name = "_SelectButton";
            this._SelectButton.Padding = new System.Windows.Forms.Padding(1);
            this._SelectButton.Size = new System.Drawing.Size(109, 25);
            this._SelectButton.TabIndex = 2;
            this._SelectButton.Text = "Make Selection";
            this._SelectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SuperTooltip.SetToolTip(this._SelectButton, "Apply the items selected in the grid<br>\r\nas a selection on the map.");
            this._SelectButton.UseVisualStyleBackColor = true;
            this._SelectButton.Click += new System.EventHandler(this._SelectButton_Click);
            // 
            // _SelectionTypeComboBox
            // 
            this._SelectionTypeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectionTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SelectionTypeComboBox.Enabled = false;
            this._SelectionTypeComboBox.FormattingEnabled = true;
            this._SelectionTypeComboBox.Location = new System.Drawing.Point(354, 5);
            this._SelectionTypeComboBox.Name = "_SelectionTypeComboBox";
            this._SelectionTypeComboBox.Size = new System.Drawing.Size(152, 21);
            this._SelectionTypeComboBox.TabIndex = 1;
            this._SuperTooltip.SetToolTip(this._SelectionTypeComboBox, resources.GetString("_SelectionTypeComboBox.ToolTip"));
            this._SelectionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._SelectionTypeComboBox_SelectedIndexChanged);
            // 
            // _StatusStrip
            // 
            this._TableLayoutPanelButtons.SetColumnSpan(this._StatusStrip, 4);
            this._StatusStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this._StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._StatusLabel});
            this._StatusStrip.Location = new System.Drawing.Point(0, 31);
            this._StatusStrip.Name = "_StatusStrip";
            this._StatusStrip.Size = new System.Drawing.Size(624, 22);
            this._StatusStrip.TabIndex = 3;
            this._StatusStrip.Text = "statusStrip1";
            // 
            // _StatusLabel
            // 
            this._StatusLabel.Name = "_StatusLabel";
            this._StatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // _ResultsGrid
            // 
            this._ResultsGrid.AllowUserToAddRows = false;
            this._ResultsGrid.AllowUserToDeleteRows = false;
            this._ResultsGrid.AllowUserToResizeColumns = false;
            this._ResultsGrid.AllowUserToResizeRows = false;
            this._ResultsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._ResultsGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
            headerCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._ResultsGrid.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this._ResultsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ResultsGrid.ContextMenuStrip = this._MenuStrip;
            this._ResultsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ResultsGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._ResultsGrid.Enabled = false;
            this._ResultsGrid.Location = new System.Drawing.Point(3, 3);
            this._ResultsGrid.Name = "_ResultsGrid";
            this._ResultsGrid.ReadOnly = true;
            this._ResultsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._ResultsGrid.Size = new System.Drawing.Size(624, 339);
            this._ResultsGrid.TabIndex = 2;
            this._SuperTooltip.SetToolTip(this._ResultsGrid, "Right-click for options.");
            this._ResultsGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._ResultsGrid_CellClick);
            this._ResultsGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._ResultsGrid_CellFormatting);
            this._ResultsGrid.DoubleClick += new System.EventHandler(this._SelectButton_Click);
            // 
            // _MenuStrip
            // 
            this._MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectAllMenuItem,
            this._ClearSelectionMenuItem,
            this.toolStripSeparator1,
            this._ZoomMenuItem});
            this._MenuStrip.Name = "_MenuStrip";
            this._MenuStrip.Size = new System.Drawing.Size(250, 76);
            this._MenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._MenuStrip_Opening);
            // 
            // _SelectAllMenuItem
            // 
            this._SelectAllMenuItem.Name = "_SelectAllMenuItem";
            this._SelectAllMenuItem.Size = new System.Drawing.Size(249, 22);
            this._SelectAllMenuItem.Text = "Select All";
            this._SelectAllMenuItem.Click += new System.EventHandler(this._SelectAllMenuItem_Click);
            // 
            // _ClearSelectionMenuItem
            // 
            this._ClearSelectionMenuItem.Name = "_ClearSelectionMenuItem";
            this._ClearSelectionMenuItem.Size = new System.Drawing.Size(249, 22);
            this._ClearSelectionMenuItem.Text = "Clear Selection";
            this._ClearSelectionMenuItem.Click += new System.EventHandler(this._ClearSelectionMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(246, 6);
            // 
            // _ZoomMenuItem
            // 
            this._ZoomMenuItem.Name = "_ZoomMenuItem";
            this._ZoomMenuItem.Size = new System.Drawing.Size(249, 22);
            this._ZoomMenuItem.Text = "Zoom to Target";
            this._ZoomMenuItem.Click += new System.EventHandler(this._ZoomMenuItem_Click);
            // 
            // _SuperTooltip
            // 
            this._SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            this._SuperTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            // 
            // FindFeatureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TableLayoutPanel);
            this.Name = "FindFeatureControl";
            this.Size = new System.Drawing.Size(630, 404);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this._TableLayoutPanelButtons.ResumeLayout(false);
            this._TableLayoutPanelButtons.PerformLayout();
            this._StatusStrip.ResumeLayout(false);
            this._StatusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ResultsGrid)).EndInit();
            this._MenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelButtons;
        private System.Windows.Forms.CheckBox _ZoomCheckBox;
        private System.Windows.Forms.Button _SelectButton;
        private System.Windows.Forms.ComboBox _SelectionTypeComboBox;
        private System.Windows.Forms.DataGridView _ResultsGrid;
        private C1.Win.C1SuperTooltip.C1SuperTooltip _SuperTooltip;
        private System.Windows.Forms.ContextMenuStrip _MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _ZoomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _SelectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ClearSelectionMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.StatusStrip _StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel _StatusLabel;
    }
}
