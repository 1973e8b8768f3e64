#pragma warning disable CS0108

namespace VELVATEC.Roadsoft.Intersection
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using VELVATEC.Roadsoft.Shared.Properties;
    using VisualHint.SmartPropertyGrid;

    internal partial class IntersectionModuleForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private TableLayoutPanel _InventoryLayoutPanel;
        private TableLayoutPanel _cmdLayoutPanel;
        private Button _SaveButton;
        private Button _UndoButton;
        private Button _AddReminderButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private Button _PrintButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IntersectionModuleForm));
            _InventoryLayoutPanel = new TableLayoutPanel();
            _cmdLayoutPanel = new TableLayoutPanel();
            _SaveButton = new Button();
            _UndoButton = new Button();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            _PrintButton = new Button();
            _AddReminderButton = new Button();
            _InventoryLayoutPanel.SuspendLayout();
            _cmdLayoutPanel.SuspendLayout();
            ((ISupportInitialize)_SmartPropertyGrid).BeginInit();
            SuspendLayout();
            //
            // _InventoryLayoutPanel
            //
            _InventoryLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _InventoryLayoutPanel.ColumnCount = 1;
            _InventoryLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _InventoryLayoutPanel.Controls.Add(_cmdLayoutPanel, 0, 2);
            _InventoryLayoutPanel.Controls.Add(_SmartPropertyGrid, 0, 0);
            _InventoryLayoutPanel.Dock = DockStyle.Fill;
            _InventoryLayoutPanel.Location = new System.Drawing.Point(0, 0);
            _InventoryLayoutPanel.Name = "_InventoryLayoutPanel";
            _InventoryLayoutPanel.RowCount = 3;
            _InventoryLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 14F));
            _InventoryLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _InventoryLayoutPanel.RowStyles.Add(new RowStyle());
            _InventoryLayoutPanel.Size = new System.Drawing.Size(322, 291);
            _InventoryLayoutPanel.TabIndex = 4;
            //
            // _cmdLayoutPanel
            //
            _cmdLayoutPanel.ColumnCount = 5;
            _cmdLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _cmdLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _cmdLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _cmdLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _cmdLayoutPanel.Controls.Add(_PrintButton, 1, 0);
            _cmdLayoutPanel.Controls.Add(_AddReminderButton, 0, 0);
            _cmdLayoutPanel.Controls.Add(_SaveButton, 3, 0);
            _cmdLayoutPanel.Controls.Add(_UndoButton, 2, 0);
            _cmdLayoutPanel.Dock = DockStyle.Fill;
            _cmdLayoutPanel.Location = new System.Drawing.Point(1, 259);
            _cmdLayoutPanel.Margin = new Padding(1);
            _cmdLayoutPanel.Name = "_cmdLayoutPanel";
            _cmdLayoutPanel.RowCount = 1;
            _cmdLayoutPanel.RowStyles.Add(new RowStyle());
            _cmdLayoutPanel.Size = new System.Drawing.Size(320, 31);
            _cmdLayoutPanel.TabIndex = 3;
            //
            // _SaveButton
            //
            _SaveButton.Anchor = AnchorStyles.Right;
            _SaveButton.Location = new System.Drawing.Point(248, 3);
            _SaveButton.Margin = new Padding(1, 3, 1, 3);
            _SaveButton.Name = "_SaveButton";
            _SaveButton.Size = new System.Drawing.Size(71, 26);
            _SaveButton.TabIndex = 30;
            _SaveButton.Text = "&Save";
            _SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _SaveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _SaveButton.UseVisualStyleBackColor = true;
            _SaveButton.Click += _SaveButton_Click;
            //
            // _AddReminderButton
            //
            _AddReminderButton.Anchor = AnchorStyles.Right;
            _AddReminderButton.Image = Resources.reminder;
            _AddReminderButton.Location = new System.Drawing.Point(248, 3);
            _AddReminderButton.Margin = new Padding(1, 3, 1, 3);
            _AddReminderButton.Name = "_AddReminderButton";
            _AddReminderButton.Size = new System.Drawing.Size(100, 26);
            _AddReminderButton.TabIndex = 31;
            _AddReminderButton.Text = "&Add Reminder";
            _AddReminderButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _AddReminderButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _AddReminderButton.UseVisualStyleBackColor = true;
            _AddReminderButton.Click += _addReminderButton_Click;
            //
            // _UndoButton
            //
            _UndoButton.Anchor = AnchorStyles.Right;
            _UndoButton.Enabled = false;
            _UndoButton.Location = new System.Drawing.Point(175, 3);
            _UndoButton.Margin = new Padding(1, 3, 1, 3);
            _UndoButton.Name = "_UndoButton";
            _UndoButton.Size = new System.Drawing.Size(71, 26);
            _UndoButton.TabIndex = 32;
            _UndoButton.Text = "&Undo";
            _UndoButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _UndoButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _UndoButton.UseVisualStyleBackColor = true;
            _UndoButton.Click += _UndoButton_Click;
            //
            // _SmartPropertyGrid
            //
            _SmartPropertyGrid.BorderStyle = BorderStyle.None;
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            _SmartPropertyGrid.Dock = DockStyle.Fill;
            _SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.HomeEnd;
            _SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            _SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            _InventoryLayoutPanel.SetRowSpan(_SmartPropertyGrid, 2);
            _SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new System.Drawing.Size(316, 252);
            _SmartPropertyGrid.TabIndex = 0;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.All;
            _SmartPropertyGrid.PropertyChanged += _SmartPropertyGrid_PropertyChanged;
            //
            // _PrintButton
            //
            _PrintButton.Anchor = AnchorStyles.Right;
            _PrintButton.Location = new System.Drawing.Point(102, 3);
            _PrintButton.Margin = new Padding(1, 3, 1, 3);
            _PrintButton.Name = "_PrintButton";
            _PrintButton.Size = new System.Drawing.Size(71, 26);
            _PrintButton.TabIndex = 34;
            _PrintButton.Text = "Print";
            _PrintButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _PrintButton.UseVisualStyleBackColor = true;
            _PrintButton.Click += _PrintButton_Click;
            //
            // IntersectionModuleForm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(322, 291);
            CloseButton = false;
            CloseButtonVisible = false;
            Controls.Add(_InventoryLayoutPanel);
            Icon = VELVATEC.Roadsoft.Intersection.Properties.Resources.Intersection_icon;
            Name = "IntersectionModuleForm";
            Text = "IntersectionModuleForm";
            _InventoryLayoutPanel.ResumeLayout(false);
            _cmdLayoutPanel.ResumeLayout(false);
            ((ISupportInitialize)_SmartPropertyGrid).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }
}
