/*
 * Shows a dialog for editing several selected filters at once. It takes a group name and a sharing
 * state, lets the user change them, and on Apply copies the choices into two public fields that
 * the caller reads after the dialog closes.
 */
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace VELVATEC.Roadsoft.Core.Filter
{
    public class ManageFiltersEditForm : RSLDCBaseForm
    {
        public string EditedGroup;
        public ManageFiltersForm.SharedState EditedSharedState;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox _GroupTextBox;
        private Label _GroupLabel;
        private Label _SharedLabel;
        private Button _AcceptButton;
        private Button _CancelButton;
        private ComboBox _SharedComboBox;

        public ManageFiltersEditForm(string group, ManageFiltersForm.SharedState sharedState)
        {
            InitializeComponent();
            _CancelButton.Image = Resources.cancel;
            _AcceptButton.Image = Resources.accept;
            _GroupTextBox.Text = group;
            _SharedComboBox.Items.Add("Not Shared");
            _SharedComboBox.Items.Add("Shared");
            // Each item's list position must equal the SharedState value it stands for, because
            // the selection is set and later read back by casting. The extra option is offered
            // only when the incoming state is Both.
            if (sharedState == ManageFiltersForm.SharedState.Both)
                _SharedComboBox.Items.Add("No Change");
            _SharedComboBox.SelectedIndex = (int)sharedState;
        }

        private void _AcceptButton_Click(object sender, EventArgs e)
        {
            // Only this handler sets these fields, so after Cancel they keep their defaults.
            EditedGroup = _GroupTextBox.Text;
            EditedSharedState = (ManageFiltersForm.SharedState)_SharedComboBox.SelectedIndex;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            _GroupLabel = new Label();
            _GroupTextBox = new TextBox();
            _CancelButton = new Button();
            _AcceptButton = new Button();
            _SharedLabel = new Label();
            _SharedComboBox = new ComboBox();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 68.35938F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(_GroupLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(_GroupTextBox, 0, 1);
            tableLayoutPanel1.Controls.Add(_CancelButton, 2, 2);
            tableLayoutPanel1.Controls.Add(_AcceptButton, 1, 2);
            tableLayoutPanel1.Controls.Add(_SharedLabel, 2, 0);
            tableLayoutPanel1.Controls.Add(_SharedComboBox, 2, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 34.28571F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 65.71429F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(414, 73);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // _GroupLabel
            // 
            _GroupLabel.AutoSize = true;
            _GroupLabel.Location = new Point(3, 0);
            _GroupLabel.Name = "_GroupLabel";
            _GroupLabel.Size = new Size(39, 13);
            _GroupLabel.TabIndex = 4;
            _GroupLabel.Text = "Group:";
            // 
            // _GroupTextBox
            // 
            tableLayoutPanel1.SetColumnSpan(_GroupTextBox, 2);
            _GroupTextBox.Dock = DockStyle.Fill;
            _GroupTextBox.Location = new Point(3, 16);
            _GroupTextBox.Name = "_FilterNameTextBox";
            _GroupTextBox.Size = new Size(324, 20);
            _GroupTextBox.TabIndex = 2;
            // 
            // _CancelButton
            // 
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new Point(333, 42);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new Size(78, 27);
            _CancelButton.TabIndex = 6;
            _CancelButton.Text = "Cancel";
            _CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;
            // 
            // _AcceptButton
            // 
            _AcceptButton.DialogResult = DialogResult.OK;
            _AcceptButton.Location = new Point(253, 42);
            _AcceptButton.Name = "_AcceptButton";
            _AcceptButton.Size = new Size(74, 27);
            _AcceptButton.TabIndex = 7;
            _AcceptButton.Text = "Apply";
            _AcceptButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _AcceptButton.UseVisualStyleBackColor = true;
            _AcceptButton.Click += new EventHandler(_AcceptButton_Click);
            // 
            // _SharedLabel
            // 
            _SharedLabel.AutoSize = true;
            _SharedLabel.Location = new Point(333, 0);
            _SharedLabel.Name = "_SharedLabel";
            _SharedLabel.Size = new Size(46, 13);
            _SharedLabel.TabIndex = 3;
            _SharedLabel.Text = "Sharing:";
            // 
            // _SharedComboBox
            // 
            _SharedComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _SharedComboBox.FormattingEnabled = true;
            _SharedComboBox.Location = new Point(333, 16);
            _SharedComboBox.Name = "_SharedComboBox";
            _SharedComboBox.Size = new Size(78, 21);
            _SharedComboBox.TabIndex = 8;
            // 
            // ManageFiltersEditForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(414, 73);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ManageFiltersEditForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Multi-edit Selected Filters";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
