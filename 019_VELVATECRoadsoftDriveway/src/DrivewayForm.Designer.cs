using System;
using System.Windows.Forms;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Driveway.OM;
using VELVATEC.Roadsoft.Shared;

using VisualHint.SmartPropertyGrid;

using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.Forms;
using DALRINOR.Common.PCL;
using VELVATEC.Tatuk;
using DALRINOR.Common.DB.PCL;

using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Driveway
{
    partial class DrivewayForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrivewayForm));
            tableLayoutPanel1 = new TableLayoutPanel();
            _DrivewayLabel = new Label();
            _SmartPropertyGrid = new PropertyGrid();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _DeleteButton = new Button();
            _SaveButton = new Button();
            _UndoButton = new Button();
            _DefaultButton = new Button();
            _PrintButton = new Button();
            _AddReminderButton = new Button();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(_DrivewayLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(_SmartPropertyGrid, 0, 1);
            tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 0, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 14F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanel1.Size = new System.Drawing.Size(349, 443);
            tableLayoutPanel1.TabIndex = 25;
            // 
            // _DrivewayLabel
            // 
            _DrivewayLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _DrivewayLabel.AutoSize = true;
            _DrivewayLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _DrivewayLabel.Location = new System.Drawing.Point(3, 1);
            _DrivewayLabel.Name = "_DrivewayLabel";
            _DrivewayLabel.Size = new System.Drawing.Size(59, 13);
            _DrivewayLabel.TabIndex = 27;
            _DrivewayLabel.Text = "Driveway";
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BorderStyle = BorderStyle.None;
            _SmartPropertyGrid.CommentsHeight = 35;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            _SmartPropertyGrid.Dock = DockStyle.Fill;
            _SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.LabelColumnWidthRatio = 0.25;
            _SmartPropertyGrid.Location = new System.Drawing.Point(3, 17);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = PropertyGrid.NavigationKeyModes.TabKeyRevert;
            _SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new System.Drawing.Size(343, 383);
            _SmartPropertyGrid.TabIndex = 24;
            _SmartPropertyGrid.TabKeyNavigationMode = PropertyGrid.TabKeyNavigationModes.TabToNextProperty;
            _SmartPropertyGrid.Text = "propertyGrid1";
            _SmartPropertyGrid.ToolTipMode = PropertyGrid.ToolTipModes.Visible | PropertyGrid.ToolTipModes.Instant;
            _SmartPropertyGrid.HyperLinkPropertyClicked += new PropertyGrid.HyperLinkPropertyClickedEventHandler(_DrivewaySmartPropertyGrid_HyperLinkPropertyClicked);
            _SmartPropertyGrid.MouseEnter += new System.EventHandler(_DrivewaySmartPropertyGrid_MouseEnter);
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.Controls.Add(this._DeleteButton);
            flowLayoutPanel1.Controls.Add(this._SaveButton);
            flowLayoutPanel1.Controls.Add(this._UndoButton);
            flowLayoutPanel1.Controls.Add(this._DefaultButton);
            flowLayoutPanel1.Controls.Add(this._PrintButton);
            flowLayoutPanel1.Controls.Add(this._AddReminderButton);
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.Location = new System.Drawing.Point(3, 406);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.RightToLeft = RightToLeft.Yes;
            flowLayoutPanel1.Size = new System.Drawing.Size(343, 34);
            flowLayoutPanel1.TabIndex = 28;
            //
            // _DeleteButton
            // 
            _DeleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _DeleteButton.AutoSize = true;
            _DeleteButton.Location = new System.Drawing.Point(322, 4);
            _DeleteButton.Margin = new Padding(1, 3, 1, 3);
            _DeleteButton.Name = "_DeleteButton";
            _DeleteButton.Size = new System.Drawing.Size(71, 26);
            _DeleteButton.TabIndex = 29;
            _DeleteButton.Text = "&Delete";
            _DeleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _DeleteButton.UseVisualStyleBackColor = true;
            _DeleteButton.Click += _DeleteButton_Click;
            // 
            // _AddReminderButton
            // 
            _AddReminderButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _AddReminderButton.AutoSize = true;
            _AddReminderButton.Image = Roadsoft.Shared.Properties.Resources.reminder;
            _AddReminderButton.Location = new System.Drawing.Point(322, 4);
            _AddReminderButton.Margin = new Padding(1, 3, 1, 3);
            _AddReminderButton.Name = "_AddReminderButton";
            _AddReminderButton.Size = new System.Drawing.Size(0, 26);
            _AddReminderButton.TabIndex = 26;
            _AddReminderButton.Text = "&Add Reminder";
            _AddReminderButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _AddReminderButton.TextImageRelation = TextImageRelation.TextBeforeImage;
            _AddReminderButton.UseVisualStyleBackColor = true;
            _AddReminderButton.Click += _addReminderButton_Click;
            // 
            // _SaveButton
            // 
            _SaveButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _SaveButton.AutoSize = true;
            _SaveButton.Location = new System.Drawing.Point(271, 3);
            _SaveButton.Margin = new Padding(1, 3, 1, 3);
            _SaveButton.Name = "_SaveButton";
            _SaveButton.Size = new System.Drawing.Size(71, 26);
            _SaveButton.TabIndex = 32;
            _SaveButton.Text = "&Save";
            _SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _SaveButton.TextImageRelation = TextImageRelation.TextBeforeImage;
            _SaveButton.UseVisualStyleBackColor = true;
            _SaveButton.Click += _SaveButton_Click;
            // 
            // _UndoButton
            // 
            _UndoButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _UndoButton.AutoSize = true;
            _UndoButton.Enabled = false;
            _UndoButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _UndoButton.Location = new System.Drawing.Point(198, 3);
            _UndoButton.Margin = new Padding(1, 3, 1, 3);
            _UndoButton.Name = "_UndoButton";
            _UndoButton.Size = new System.Drawing.Size(71, 26);
            _UndoButton.TabIndex = 33;
            _UndoButton.Text = "&Undo";
            _UndoButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _UndoButton.TextImageRelation = TextImageRelation.TextBeforeImage;
            _UndoButton.UseVisualStyleBackColor = true;
            _UndoButton.Click += _UndoButton_Click;
            // 
            // _DefaultButton
            // 
            _DefaultButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _DefaultButton.AutoSize = true;
            _DefaultButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _DefaultButton.Location = new System.Drawing.Point(125, 3);
            _DefaultButton.Margin = new Padding(1, 3, 1, 3);
            _DefaultButton.Name = "_DefaultButton";
            _DefaultButton.Size = new System.Drawing.Size(71, 26);
            _DefaultButton.TabIndex = 35;
            _DefaultButton.Text = "&Defaults";
            _DefaultButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _DefaultButton.TextImageRelation = TextImageRelation.TextBeforeImage;
            _DefaultButton.UseVisualStyleBackColor = true;
            _DefaultButton.Click += _DefaultButton_Click;
            // 
            // _PrintButton
            // 
            _PrintButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _PrintButton.AutoSize = true;
            _PrintButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _PrintButton.Location = new System.Drawing.Point(52, 3);
            _PrintButton.Margin = new Padding(1, 3, 1, 3);
            _PrintButton.Name = "_PrintButton";
            _PrintButton.Size = new System.Drawing.Size(71, 26);
            _PrintButton.TabIndex = 34;
            _PrintButton.Text = "&Print";
            _PrintButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _PrintButton.TextImageRelation = TextImageRelation.TextBeforeImage;
            _PrintButton.UseVisualStyleBackColor = true;
            _PrintButton.Click += _PrintButton_Click;
            // 
            // DrivewayForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(349, 443);
            CloseButton = false;
            CloseButtonVisible = false;
            Controls.Add(tableLayoutPanel1);
            Icon = Roadsoft.Driveway.Properties.Resources.DrivewayIcon16;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DrivewayForm";
            Text = "Driveway";
            Load += DrivewayForm_Load;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private TableLayoutPanel tableLayoutPanel1;
        private Label _DrivewayLabel;
        private PropertyGrid _SmartPropertyGrid;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button _SaveButton;
        private Button _UndoButton;
        private Button _DeleteButton;
        private Button _AddReminderButton;
        private Button _PrintButton;
        private Button _DefaultButton;
    }
}
