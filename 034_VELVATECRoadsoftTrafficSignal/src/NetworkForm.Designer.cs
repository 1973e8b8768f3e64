using System.ComponentModel;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    partial class NetworkForm
    {
        private IContainer components;

        private TableLayoutPanel _TableLayoutPanel;
        private ComboBox _RefreshListCombo;
        private Label label_refresh;
        private Button _RefreshButton;
        private Button _SaveButton;
        private Button _CloseButton;
        private DataGridView _NetworkGrid;
        private TextBox textBoxPR;
        private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UncheckAllMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UncheckHighlightedMenuItem;
        private Label labelPR;
        private ComboBox _DirectionCombo;
        private Label lblOtherNetwork;
        private Label lblCabinetLoc;
        private DataGridViewCheckBoxColumn Include;
        private DataGridViewTextBoxColumn IntName;
        private DataGridViewTextBoxColumn IntGeometry;
        private DataGridViewTextBoxColumn PRNo;
        private DataGridViewTextBoxColumn MP;
        private DataGridViewTextBoxColumn RefMiles;
        private DataGridViewTextBoxColumn CommCabLoc;
        private DataGridViewTextBoxColumn LocationID;
        private DataGridViewTextBoxColumn CommCabPRNo;
        private DataGridViewTextBoxColumn CommCabMP;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelPR = new System.Windows.Forms.Label();
            this.label_refresh = new System.Windows.Forms.Label();
            this._SaveButton = new System.Windows.Forms.Button();
            this._CloseButton = new System.Windows.Forms.Button();
            this._NetworkGrid = new System.Windows.Forms.DataGridView();
            this.Include = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IntName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IntGeometry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RefMiles = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommCabLoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LocationID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommCabPRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommCabMP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UncheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UncheckHighlightedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textBoxPR = new System.Windows.Forms.TextBox();
            this._RefreshListCombo = new System.Windows.Forms.ComboBox();
            this._RefreshButton = new System.Windows.Forms.Button();
            this._DirectionCombo = new System.Windows.Forms.ComboBox();
            this.lblCabinetLoc = new System.Windows.Forms.Label();
            this.lblOtherNetwork = new System.Windows.Forms.Label();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NetworkGrid)).BeginInit();
            this._ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();

            this._TableLayoutPanel.ColumnCount = 9;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 142F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 124F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 73F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 73F));
            this._TableLayoutPanel.Controls.Add(this.labelPR, 4, 0);
            this._TableLayoutPanel.Controls.Add(this.label_refresh, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SaveButton, 7, 2);
            this._TableLayoutPanel.Controls.Add(this._CloseButton, 8, 2);
            this._TableLayoutPanel.Controls.Add(this._NetworkGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this.textBoxPR, 5, 0);
            this._TableLayoutPanel.Controls.Add(this._RefreshListCombo, 3, 0);
            this._TableLayoutPanel.Controls.Add(this._RefreshButton, 6, 0);
            this._TableLayoutPanel.Controls.Add(this._DirectionCombo, 1, 0);
            this._TableLayoutPanel.Controls.Add(this.lblCabinetLoc, 0, 2);
            this._TableLayoutPanel.Controls.Add(this.lblOtherNetwork, 0, 3);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 4;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(980, 270);
            this._TableLayoutPanel.TabIndex = 10;

            this.labelPR.AutoSize = true;
            this.labelPR.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelPR.Location = new System.Drawing.Point(708, 0);
            this.labelPR.Name = "labelPR";
            this.labelPR.Size = new System.Drawing.Size(25, 29);
            this.labelPR.TabIndex = 38;
            this.labelPR.Text = "PR:";
            this.labelPR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.label_refresh.AutoSize = true;
            this.label_refresh.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_refresh.Location = new System.Drawing.Point(3, 0);
            this.label_refresh.Name = "label_refresh";
            this.label_refresh.Size = new System.Drawing.Size(136, 29);
            this.label_refresh.TabIndex = 36;
            this.label_refresh.Text = "Communication Cabinet Location at Intersection:";
            this.label_refresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this._SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._SaveButton.AutoSize = true;
            this._SaveButton.Location = new System.Drawing.Point(837, 239);
            this._SaveButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(1);
            this._TableLayoutPanel.SetRowSpan(this._SaveButton, 2);
            this._SaveButton.Size = new System.Drawing.Size(69, 28);
            this._SaveButton.TabIndex = 26;
            this._SaveButton.Text = "&Save";
            this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);

            this._CloseButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CloseButton.AutoSize = true;
            this._CloseButton.Location = new System.Drawing.Point(910, 239);
            this._CloseButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._CloseButton.Name = "_CloseButton";
            this._CloseButton.Padding = new System.Windows.Forms.Padding(1);
            this._TableLayoutPanel.SetRowSpan(this._CloseButton, 2);
            this._CloseButton.Size = new System.Drawing.Size(69, 28);
            this._CloseButton.TabIndex = 27;
            this._CloseButton.Text = "&Close";
            this._CloseButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CloseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CloseButton.UseVisualStyleBackColor = true;
            this._CloseButton.Click += new System.EventHandler(this._CloseButton_Click);

            this._NetworkGrid.AllowUserToAddRows = false;
            this._NetworkGrid.AllowUserToDeleteRows = false;
            this._NetworkGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._NetworkGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._NetworkGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Include,
            this.IntName,
            this.IntGeometry,
            this.PRNo,
            this.MP,
            this.RefMiles,
            this.CommCabLoc,
            this.LocationID,
            this.CommCabPRNo,
            this.CommCabMP});
            this._TableLayoutPanel.SetColumnSpan(this._NetworkGrid, 9);
            this._NetworkGrid.ContextMenuStrip = this._ContextMenuStrip;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._NetworkGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this._NetworkGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._NetworkGrid.Location = new System.Drawing.Point(3, 32);
            this._NetworkGrid.MultiSelect = false;
            this._NetworkGrid.Name = "_NetworkGrid";
            this._NetworkGrid.RowHeadersVisible = false;
            this._NetworkGrid.RowHeadersWidth = 21;
            this._NetworkGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._NetworkGrid.Size = new System.Drawing.Size(974, 201);
            this._NetworkGrid.TabIndex = 25;
            this._NetworkGrid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._NetworkGrid_ColumnHeaderMouseClick);

            this.Include.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Include.DataPropertyName = "Include";
            this.Include.Frozen = true;
            this.Include.HeaderText = "Include";
            this.Include.MinimumWidth = 50;
            this.Include.Name = "Include";
            this.Include.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Include.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Include.ToolTipText = "Include this signal in the network";
            this.Include.Width = 50;

            this.IntName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IntName.DataPropertyName = "IntName";
            this.IntName.HeaderText = "Intersection Name";
            this.IntName.MinimumWidth = 340;
            this.IntName.Name = "IntName";
            this.IntName.ReadOnly = true;
            this.IntName.Width = 340;

            this.IntGeometry.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IntGeometry.DataPropertyName = "IntGeometry";
            this.IntGeometry.HeaderText = "Geometry";
            this.IntGeometry.MinimumWidth = 190;
            this.IntGeometry.Name = "IntGeometry";
            this.IntGeometry.ReadOnly = true;
            this.IntGeometry.Width = 190;

            this.PRNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PRNo.DataPropertyName = "PRNo";
            this.PRNo.HeaderText = "PR";
            this.PRNo.MinimumWidth = 70;
            this.PRNo.Name = "PRNo";
            this.PRNo.ReadOnly = true;
            this.PRNo.Width = 70;

            this.MP.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.MP.DataPropertyName = "MP";
            this.MP.HeaderText = "Milepoint";
            this.MP.MinimumWidth = 55;
            this.MP.Name = "MP";
            this.MP.ReadOnly = true;
            this.MP.Width = 74;

            this.RefMiles.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RefMiles.DataPropertyName = "RefMiles";
            this.RefMiles.HeaderText = "Ref Dist.";
            this.RefMiles.MinimumWidth = 55;
            this.RefMiles.Name = "RefMiles";
            this.RefMiles.ReadOnly = true;
            this.RefMiles.Width = 55;

            this.CommCabLoc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CommCabLoc.DataPropertyName = "CommCabLoc";
            this.CommCabLoc.HeaderText = "Communication Cabinet Location";
            this.CommCabLoc.MinimumWidth = 340;
            this.CommCabLoc.Name = "CommCabLoc";
            this.CommCabLoc.ReadOnly = true;
            this.CommCabLoc.ToolTipText = "Where the cabinet is located";
            this.CommCabLoc.Width = 340;

            this.LocationID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.LocationID.DataPropertyName = "LocationID";
            this.LocationID.HeaderText = "LocationID";
            this.LocationID.Name = "LocationID";
            this.LocationID.Visible = false;
            this.LocationID.Width = 84;

            this.CommCabPRNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CommCabPRNo.DataPropertyName = "CommCabPRNo";
            this.CommCabPRNo.HeaderText = "CommCabPRNo";
            this.CommCabPRNo.Name = "CommCabPRNo";
            this.CommCabPRNo.Visible = false;
            this.CommCabPRNo.Width = 109;

            this.CommCabMP.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CommCabMP.DataPropertyName = "CommCabMP";
            this.CommCabMP.HeaderText = "CommCabMP";
            this.CommCabMP.Name = "CommCabMP";
            this.CommCabMP.Visible = false;
            this.CommCabMP.Width = 96;

            this._ContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllMenuItem,
            this._UncheckAllMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedMenuItem,
            this._UncheckHighlightedMenuItem});
            this._ContextMenuStrip.Name = "_ContextMenuStrip";
            this._ContextMenuStrip.Size = new System.Drawing.Size(182, 98);

            this._CheckAllMenuItem.Name = "_CheckAllMenuItem";
            this._CheckAllMenuItem.Size = new System.Drawing.Size(181, 22);
            this._CheckAllMenuItem.Text = "Include All";
            this._CheckAllMenuItem.Click += new System.EventHandler(this._CheckAllMenuItem_Click);

            this._UncheckAllMenuItem.Name = "_UncheckAllMenuItem";
            this._UncheckAllMenuItem.Size = new System.Drawing.Size(181, 22);
            this._UncheckAllMenuItem.Text = "Exclude All";
            this._UncheckAllMenuItem.Click += new System.EventHandler(this._UncheckAllMenuItem_Click);

            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);

            this._CheckHighlightedMenuItem.Name = "_CheckHighlightedMenuItem";
            this._CheckHighlightedMenuItem.Size = new System.Drawing.Size(181, 22);
            this._CheckHighlightedMenuItem.Text = "Include Highlighted";
            this._CheckHighlightedMenuItem.Click += new System.EventHandler(this._CheckHighlightedMenuItem_Click);

            this._UncheckHighlightedMenuItem.Name = "_UncheckHighlightedMenuItem";
            this._UncheckHighlightedMenuItem.Size = new System.Drawing.Size(181, 22);
            this._UncheckHighlightedMenuItem.Text = "Exclude Highlighted";
            this._UncheckHighlightedMenuItem.Click += new System.EventHandler(this._UncheckHighlightedMenuItem_Click);

            this.textBoxPR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPR.Location = new System.Drawing.Point(739, 3);
            this.textBoxPR.Name = "textBoxPR";
            this.textBoxPR.Size = new System.Drawing.Size(69, 20);
            this.textBoxPR.TabIndex = 22;

            this._RefreshListCombo.Dock = System.Windows.Forms.DockStyle.Left;
            this._RefreshListCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._RefreshListCombo.FormattingEnabled = true;
            this._RefreshListCombo.Location = new System.Drawing.Point(581, 3);
            this._RefreshListCombo.Name = "_RefreshListCombo";
            this._RefreshListCombo.Size = new System.Drawing.Size(118, 21);
            this._RefreshListCombo.TabIndex = 21;

            this._RefreshButton.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._RefreshButton, 2);
            this._RefreshButton.Dock = System.Windows.Forms.DockStyle.Right;
            this._RefreshButton.Location = new System.Drawing.Point(814, 3);
            this._RefreshButton.Name = "_RefreshButton";
            this._RefreshButton.Padding = new System.Windows.Forms.Padding(1);
            this._RefreshButton.Size = new System.Drawing.Size(90, 23);
            this._RefreshButton.TabIndex = 23;
            this._RefreshButton.Text = "Refresh List";
            this._RefreshButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._RefreshButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._RefreshButton.UseVisualStyleBackColor = true;
            this._RefreshButton.Click += new System.EventHandler(this._RefreshButton_Click);

            this._DirectionCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DirectionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DirectionCombo.FormattingEnabled = true;
            this._DirectionCombo.Location = new System.Drawing.Point(145, 3);
            this._DirectionCombo.Name = "_DirectionCombo";
            this._DirectionCombo.Size = new System.Drawing.Size(80, 21);
            this._DirectionCombo.TabIndex = 20;
            this._DirectionCombo.MouseClick += new System.Windows.Forms.MouseEventHandler(this._DirectionCombo_MouseClick);

            this.lblCabinetLoc.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.lblCabinetLoc.Location = new System.Drawing.Point(3, 236);
            this.lblCabinetLoc.Name = "lblCabinetLoc";
            this.lblCabinetLoc.Size = new System.Drawing.Size(120, 14);
            this.lblCabinetLoc.TabIndex = 42;
            this.lblCabinetLoc.Text = "Cabinet Location";

            this.lblOtherNetwork.BackColor = System.Drawing.Color.LightGray;
            this.lblOtherNetwork.Location = new System.Drawing.Point(3, 253);
            this.lblOtherNetwork.Name = "lblOtherNetwork";
            this.lblOtherNetwork.Size = new System.Drawing.Size(120, 14);
            this.lblOtherNetwork.TabIndex = 41;
            this.lblOtherNetwork.Text = "Other Network";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(980, 270);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.NetworkForm_Load);
            this.Shown += new System.EventHandler(this.NetworkForm_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NetworkGrid)).EndInit();
            this._ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
