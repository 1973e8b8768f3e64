using System;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    partial class TrafficSignalModuleForm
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
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                try
                {
                    if (_TrafficSignalDataManager != null)
                    {
                        _TrafficSignalDataManager.TrafficSignalDataChanged -= _TrafficSignalDataManager_TrafficSignalDataChanged;
                        _TrafficSignalDataManager.LocationSelectionChanged -= _TrafficSignalDataManager_LocationSelectionChanged;
                        _TrafficSignalDataManager.TrafficSignalSelectionChanged -= _TrafficSignalDataManager_TrafficSignalSelectionChanged;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking event handler: " + ex, "TrafficSignalModuleForm");
                }
                base.Dispose(disposing);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._inventoryLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._CategorySmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._SignalSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.lblInformation = new System.Windows.Forms.Label();
            this._AddButton = new System.Windows.Forms.Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._cmdLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._MultiEditButton = new System.Windows.Forms.Button();
            this._DefaultsButton = new System.Windows.Forms.Button();
            this._PrintButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._UndoButton = new System.Windows.Forms.Button();
            this._AddReminderButton = new System.Windows.Forms.Button();
            this.lblInventory = new System.Windows.Forms.Label();
            this._LocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SignalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._MultiEditContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._DefaultContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.EditSignalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetSignalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._inventoryLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._CategorySmartPropertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SignalSmartPropertyGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._cmdLayoutPanel.SuspendLayout();
            this._MultiEditContextMenuStrip.SuspendLayout();
            this._DefaultContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _inventoryLayoutPanel
            // 
            this._inventoryLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._inventoryLayoutPanel.ColumnCount = 3;
            this._inventoryLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this._inventoryLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._inventoryLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this._inventoryLayoutPanel.Controls.Add(this._CategorySmartPropertyGrid, 1, 1);
            this._inventoryLayoutPanel.Controls.Add(this._SignalSmartPropertyGrid, 2, 1);
            this._inventoryLayoutPanel.Controls.Add(this.lblInformation, 0, 0);
            this._inventoryLayoutPanel.Controls.Add(this._AddButton, 1, 2);
            this._inventoryLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._inventoryLayoutPanel.Controls.Add(this._cmdLayoutPanel, 0, 3);
            this._inventoryLayoutPanel.Controls.Add(this.lblInventory, 2, 0);
            this._inventoryLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._inventoryLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._inventoryLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._inventoryLayoutPanel.Name = "_inventoryLayoutPanel";
            this._inventoryLayoutPanel.RowCount = 4;
            this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._inventoryLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._inventoryLayoutPanel.Size = new System.Drawing.Size(750, 422);
            this._inventoryLayoutPanel.TabIndex = 4;
            // 
            // _CategorySmartPropertyGrid
            // 
            this._CategorySmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._CategorySmartPropertyGrid.CommentsHeight = 70;
            this._CategorySmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._CategorySmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CategorySmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._CategorySmartPropertyGrid.LabelColumnWidthRatio = 0.1D;
            this._CategorySmartPropertyGrid.Location = new System.Drawing.Point(303, 17);
            this._CategorySmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CategorySmartPropertyGrid.Name = "_CategorySmartPropertyGrid";
            this._CategorySmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._CategorySmartPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            this._CategorySmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._CategorySmartPropertyGrid.ReadOnlyForeColor = System.Drawing.Color.LightSteelBlue;
            this._CategorySmartPropertyGrid.SelectedBackColor = System.Drawing.Color.DodgerBlue;
            this._CategorySmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.DodgerBlue;
            this._CategorySmartPropertyGrid.Size = new System.Drawing.Size(144, 307);
            this._CategorySmartPropertyGrid.TabIndex = 34;
            this._CategorySmartPropertyGrid.Text = "Category/Device Selection";
            this._CategorySmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._CategorySmartPropertyGrid.PropertySelected += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertySelectedEventHandler(this._CategorySmartPropertyGrid_PropertySelected);
            // 
            // _SignalSmartPropertyGrid
            // 
            this._SignalSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SignalSmartPropertyGrid.CommentsHeight = 70;
            this._SignalSmartPropertyGrid.CommentsVisibility = true;
            this._SignalSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SignalSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignalSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SignalSmartPropertyGrid.LabelColumnWidthRatio = 0.2D;
            this._SignalSmartPropertyGrid.Location = new System.Drawing.Point(453, 17);
            this._SignalSmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SignalSmartPropertyGrid.Name = "_SignalSmartPropertyGrid";
            this._SignalSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._SignalSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SignalSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SignalSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._inventoryLayoutPanel.SetRowSpan(this._SignalSmartPropertyGrid, 2);
            this._SignalSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SignalSmartPropertyGrid.Size = new System.Drawing.Size(294, 353);
            this._SignalSmartPropertyGrid.TabIndex = 32;
            this._SignalSmartPropertyGrid.Text = "Signal Information";
            this._SignalSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SignalSmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SignalSmartPropertyGrid_PropertyChanged);
            // 
            // lblInformation
            // 
            this.lblInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblInformation.AutoSize = true;
            this.lblInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInformation.Location = new System.Drawing.Point(3, 0);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(123, 13);
            this.lblInformation.TabIndex = 26;
            this.lblInformation.Text = "Location Information";
            // 
            // _AddButton
            // 
            this._AddButton.AutoSize = true;
            this._AddButton.Location = new System.Drawing.Point(301, 332);
            this._AddButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._AddButton.Name = "_AddButton";
            this._AddButton.Padding = new System.Windows.Forms.Padding(1);
            this._AddButton.Size = new System.Drawing.Size(100, 38);
            this._AddButton.TabIndex = 35;
            this._AddButton.Text = "Add Signal";
            this._AddButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.2D;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 17);
            this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._inventoryLayoutPanel.SetRowSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(294, 353);
            this._SmartPropertyGrid.TabIndex = 0;
            this._SmartPropertyGrid.Text = "Location Information";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            // 
            // _cmdLayoutPanel
            // 
            this._cmdLayoutPanel.AutoSize = true;
            this._cmdLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._cmdLayoutPanel.ColumnCount = 7;
            this._inventoryLayoutPanel.SetColumnSpan(this._cmdLayoutPanel, 3);
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._cmdLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._cmdLayoutPanel.Controls.Add(this._MultiEditButton, 3, 0);
            this._cmdLayoutPanel.Controls.Add(this._DefaultsButton, 2, 0);
            this._cmdLayoutPanel.Controls.Add(this._PrintButton, 1, 0);
            this._cmdLayoutPanel.Controls.Add(this._SaveButton, 5, 0);
            this._cmdLayoutPanel.Controls.Add(this._UndoButton, 4, 0);
            this._cmdLayoutPanel.Controls.Add(this._AddReminderButton, 0, 0);
            this._cmdLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._cmdLayoutPanel.Location = new System.Drawing.Point(1, 375);
            this._cmdLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._cmdLayoutPanel.Name = "_cmdLayoutPanel";
            this._cmdLayoutPanel.RowCount = 1;
            this._cmdLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this._cmdLayoutPanel.Size = new System.Drawing.Size(748, 46);
            this._cmdLayoutPanel.TabIndex = 3;
            // 
            // _MultiEditButton
            // 
            this._MultiEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._MultiEditButton.AutoSize = true;
            this._MultiEditButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._MultiEditButton.Location = new System.Drawing.Point(501, 4);
            this._MultiEditButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._MultiEditButton.Name = "_MultiEditButton";
            this._MultiEditButton.Padding = new System.Windows.Forms.Padding(1);
            this._MultiEditButton.Size = new System.Drawing.Size(94, 38);
            this._MultiEditButton.TabIndex = 32;
            this._MultiEditButton.Text = "Multi-edit";
            this._MultiEditButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._MultiEditButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._MultiEditButton.UseVisualStyleBackColor = true;
            this._MultiEditButton.Click += new System.EventHandler(this._MultiEditButton_Click);
            // 
            // _AddReminderButton
            // 
            this._AddReminderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._AddReminderButton.AutoSize = true;
            this._AddReminderButton.Image = Shared.Properties.Resources.reminder;
            this._AddReminderButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._AddReminderButton.Location = new System.Drawing.Point(501, 4);
            this._AddReminderButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._AddReminderButton.Name = "_AddReminderButton";
            this._AddReminderButton.Padding = new System.Windows.Forms.Padding(1);
            this._AddReminderButton.Size = new System.Drawing.Size(94, 38);
            this._AddReminderButton.TabIndex = 32;
            this._AddReminderButton.Text = "Add Reminder";
            this._AddReminderButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._AddReminderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddReminderButton.UseVisualStyleBackColor = true;
            this._AddReminderButton.Click += new System.EventHandler(this._AddReminderButton_Click);
            // 
            // _DefaultsButton
            // 
            this._DefaultsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._DefaultsButton.AutoSize = true;
            this._DefaultsButton.Location = new System.Drawing.Point(413, 4);
            this._DefaultsButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._DefaultsButton.Name = "_DefaultsButton";
            this._DefaultsButton.Padding = new System.Windows.Forms.Padding(1);
            this._DefaultsButton.Size = new System.Drawing.Size(86, 38);
            this._DefaultsButton.TabIndex = 33;
            this._DefaultsButton.Text = "&Defaults";
            this._DefaultsButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._DefaultsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DefaultsButton.UseVisualStyleBackColor = true;
            this._DefaultsButton.Click += new System.EventHandler(this._DefaultsButton_Click);
            // 
            // _PrintButton
            // 
            this._PrintButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._PrintButton.AutoSize = true;
            this._PrintButton.Location = new System.Drawing.Point(341, 4);
            this._PrintButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._PrintButton.Name = "_PrintButton";
            this._PrintButton.Padding = new System.Windows.Forms.Padding(1);
            this._PrintButton.Size = new System.Drawing.Size(70, 38);
            this._PrintButton.TabIndex = 34;
            this._PrintButton.Text = "Print";
            this._PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._PrintButton.UseVisualStyleBackColor = true;
            this._PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.Enabled = false;
            this._SaveButton.Location = new System.Drawing.Point(675, 4);
            this._SaveButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(1);
            this._SaveButton.Size = new System.Drawing.Size(72, 38);
            this._SaveButton.TabIndex = 30;
            this._SaveButton.Text = "&Save";
            this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _UndoButton
            // 
            this._UndoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._UndoButton.AutoSize = true;
            this._UndoButton.Enabled = false;
            this._UndoButton.Location = new System.Drawing.Point(597, 4);
            this._UndoButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
            this._UndoButton.Name = "_UndoButton";
            this._UndoButton.Padding = new System.Windows.Forms.Padding(1);
            this._UndoButton.Size = new System.Drawing.Size(76, 38);
            this._UndoButton.TabIndex = 31;
            this._UndoButton.Text = "&Undo";
            this._UndoButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._UndoButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._UndoButton.UseVisualStyleBackColor = true;
            this._UndoButton.Click += new System.EventHandler(this._UndoButton_Click);
            // 
            // lblInventory
            // 
            this.lblInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblInventory.AutoSize = true;
            this.lblInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInventory.Location = new System.Drawing.Point(453, 0);
            this.lblInventory.Name = "lblInventory";
            this.lblInventory.Size = new System.Drawing.Size(99, 13);
            this.lblInventory.TabIndex = 33;
            this.lblInventory.Text = "Signal Inventory";
            // 
            // _LocationToolStripMenuItem
            // 
            this._LocationToolStripMenuItem.Image = Properties.Resources.library_16x16;
            this._LocationToolStripMenuItem.Name = "_LocationToolStripMenuItem";
            this._LocationToolStripMenuItem.Size = new System.Drawing.Size(286, 22);
            this._LocationToolStripMenuItem.Text = "Multi-edit Selected Locations...";
            this._LocationToolStripMenuItem.Click += new System.EventHandler(this._IntersectionMultiEditToolStripMenuItem_Click);
            // 
            // _SignalToolStripMenuItem
            // 
            this._SignalToolStripMenuItem.Image = Properties.Resources.traffic_light;
            this._SignalToolStripMenuItem.Name = "_SignalToolStripMenuItem";
            this._SignalToolStripMenuItem.Size = new System.Drawing.Size(286, 22);
            this._SignalToolStripMenuItem.Text = "Multi-edit all Devices on all selected Locations...";
            this._SignalToolStripMenuItem.Click += new System.EventHandler(this._DeviceMultiEditToolStripMenuItem_Click);
            // 
            // _MultiEditContextMenuStrip
            // 
            this._MultiEditContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._LocationToolStripMenuItem,
            this._SignalToolStripMenuItem});
            this._MultiEditContextMenuStrip.Name = "_DefaultsContextMenuStrip";
            this._MultiEditContextMenuStrip.Size = new System.Drawing.Size(287, 70);
            // 
            // _DefaultContextMenuStrip
            // 
            this._DefaultContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EditSignalToolStripMenuItem,
            this.SetSignalToolStripMenuItem});
            this._DefaultContextMenuStrip.Name = "_DefaultsContextMenuStrip";
            this._DefaultContextMenuStrip.Size = new System.Drawing.Size(151, 48);
            // 
            // EditSignalToolStripMenuItem
            // 
            this.EditSignalToolStripMenuItem.Name = "EditSignalToolStripMenuItem";
            this.EditSignalToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.EditSignalToolStripMenuItem.Text = "Edit Defaults...";
            this.EditSignalToolStripMenuItem.ToolTipText = "Edit defaults for this signal type";
            this.EditSignalToolStripMenuItem.Click += new System.EventHandler(this.EditSignalToolStripMenuItem_Click);
            // 
            // SetSignalToolStripMenuItem
            // 
            this.SetSignalToolStripMenuItem.Name = "SetSignalToolStripMenuItem";
            this.SetSignalToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.SetSignalToolStripMenuItem.Text = "Set to Defaults";
            this.SetSignalToolStripMenuItem.ToolTipText = "Set this signal to the defaults for this signal type";
            this.SetSignalToolStripMenuItem.Click += new System.EventHandler(this.SetSignalToolStripMenuItem_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "DevDescr";
            this.dataGridViewTextBoxColumn1.HeaderText = "Device";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 160;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "CatDescr";
            this.dataGridViewTextBoxColumn2.HeaderText = "Category";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "DeviceID";
            this.dataGridViewTextBoxColumn3.HeaderText = "DeviceID";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Visible = false;
            this.dataGridViewTextBoxColumn3.Width = 5;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "ID";
            this.dataGridViewTextBoxColumn4.HeaderText = "ID";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Visible = false;
            this.dataGridViewTextBoxColumn4.Width = 5;
            // 
            // TrafficSignalModuleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 422);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._inventoryLayoutPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "TrafficSignalModuleForm";
            this.Text = "Traffic Signal Module";
            this.Load += new System.EventHandler(this.TrafficSignalModuleForm_Load);
            this._inventoryLayoutPanel.ResumeLayout(false);
            this._inventoryLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._CategorySmartPropertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SignalSmartPropertyGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._cmdLayoutPanel.ResumeLayout(false);
            this._cmdLayoutPanel.PerformLayout();
            this._MultiEditContextMenuStrip.ResumeLayout(false);
            this._DefaultContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _inventoryLayoutPanel;
        private System.Windows.Forms.Label lblInformation;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.ContextMenuStrip _MultiEditContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _AllSegmentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _CurrentPRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _LocationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _SignalToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel _cmdLayoutPanel;
        private System.Windows.Forms.Button _MultiEditButton;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.Button _UndoButton;
        private System.Windows.Forms.Button _PrintButton;
        private System.Windows.Forms.Button _AddReminderButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SignalSmartPropertyGrid;
        private System.Windows.Forms.Label lblInventory;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private VisualHint.SmartPropertyGrid.PropertyGrid _CategorySmartPropertyGrid;
        private System.Windows.Forms.Button _DefaultsButton;
        private System.Windows.Forms.ContextMenuStrip _DefaultContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem EditSignalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SetSignalToolStripMenuItem;
        private System.Windows.Forms.Button _AddButton;
    }
}
