using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using DALRINOR.Common.Extensions.PCL;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace VELVATEC.Roadsoft.Core.Filter
{
    /// <summary>
    /// Asks the name, description, group and sharing of the filter builder's current filter and
    /// saves it: under its own ID, or as a new filter when saving as a copy (save-as, or a filter
    /// the user does not own). Closes with OK once saved.
    /// </summary>
    public class FilterSaveForm : RSLDCBaseForm
    {
        public enum SaveMode
        {
            /// <summary>Saving from the filter builder.</summary>
            FilterBuilderSaveForm,
            /// <summary>Renaming a filter from the filter manager.</summary>
            ManageFilterRenameForm
        }

        private readonly FilterBuilder _FilterBuilder;
        private readonly bool _SaveAs;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label _NameLabel;
        private TextBox _NameTextBox;
        private Label _GroupLabel;
        private TextBox _GroupTextBox;
        private Label _DescriptionLabel;
        private TextBox _DescriptionTextBox;
        private CheckBox _SharedCheckBox;
        private Button _AcceptButton;
        private Button _CancelButton;

        public FilterSaveForm(FilterBuilder filterBuilder, bool saveAs)
            : this(filterBuilder, saveAs, SaveMode.FilterBuilderSaveForm)
        {
        }

        public FilterSaveForm(FilterBuilder filterBuilder, bool saveAs, SaveMode saveMode)
        {
            // The builder supplies the initial field values and is the target of Save, so a null
            // one is refused before any control is built.
            if (filterBuilder == null) throw new ArgumentNullException("filterBuilder");
            InitializeComponent();
            _CancelButton.Image = Resources.cancel;
            _AcceptButton.Image = Resources.accept;
            _FilterBuilder = filterBuilder;
            _SaveAs = saveAs;
            // Rename mode takes the title over saveAs. The title set here replaces the one from
            // InitializeComponent and is also the caption of the missing-name message.
            Text = saveMode == SaveMode.ManageFilterRenameForm ? "Rename Filter" : (saveAs ? "Save Filter As" : "Save Filter");
            _NameTextBox.Text = filterBuilder.Name;
            _GroupTextBox.Text = filterBuilder.Group;
            _DescriptionTextBox.Text = filterBuilder.Description;
            _SharedCheckBox.Checked = filterBuilder.Shared;
        }

        /// <summary>
        /// A name is required. A copy is saved under ID 0, which gives it a new ID.
        /// </summary>
        private void _AcceptButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A name of only spaces trims to empty and is refused. The group is trimmed too,
                // but the description is saved as typed.
                string name = _NameTextBox.Text.Trim();
                if (name.IsNullOrEmpty())
                {
                    MessageBox.Show(this, "Enter a name for the filter.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                _FilterBuilder.Save(name, _DescriptionTextBox.Text, _SharedCheckBox.Checked, _SaveAs ? 0 : _FilterBuilder.ID, _GroupTextBox.Text.Trim());
                // Reached only when Save returns. If it throws, the form stays open with the
                // values entered and no DialogResult.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception exception)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(exception, this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Save button has no DialogResult of its own, so Enter or a click always goes through
        /// _AcceptButton_Click and its name check. Cancel closes directly with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            _NameLabel = new Label();
            _NameTextBox = new TextBox();
            _GroupLabel = new Label();
            _GroupTextBox = new TextBox();
            _DescriptionLabel = new Label();
            _DescriptionTextBox = new TextBox();
            _SharedCheckBox = new CheckBox();
            _AcceptButton = new Button();
            _CancelButton = new Button();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(_NameLabel, 0, 0);
            tableLayoutPanel1.Controls.Add(_NameTextBox, 0, 1);
            tableLayoutPanel1.Controls.Add(_GroupLabel, 0, 2);
            tableLayoutPanel1.Controls.Add(_GroupTextBox, 0, 3);
            tableLayoutPanel1.Controls.Add(_DescriptionLabel, 0, 4);
            tableLayoutPanel1.Controls.Add(_DescriptionTextBox, 0, 5);
            tableLayoutPanel1.Controls.Add(_SharedCheckBox, 0, 6);
            tableLayoutPanel1.Controls.Add(_AcceptButton, 1, 6);
            tableLayoutPanel1.Controls.Add(_CancelButton, 2, 6);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 7;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(414, 250);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // _NameLabel
            // 
            _NameLabel.AutoSize = true;
            _NameLabel.Name = "_NameLabel";
            _NameLabel.TabIndex = 0;
            _NameLabel.Text = "Name:";
            // 
            // _NameTextBox
            // 
            tableLayoutPanel1.SetColumnSpan(_NameTextBox, 3);
            _NameTextBox.Dock = DockStyle.Fill;
            _NameTextBox.Name = "_NameTextBox";
            _NameTextBox.TabIndex = 1;
            // 
            // _GroupLabel
            // 
            _GroupLabel.AutoSize = true;
            _GroupLabel.Name = "_GroupLabel";
            _GroupLabel.TabIndex = 2;
            _GroupLabel.Text = "Group:";
            // 
            // _GroupTextBox
            // 
            tableLayoutPanel1.SetColumnSpan(_GroupTextBox, 3);
            _GroupTextBox.Dock = DockStyle.Fill;
            _GroupTextBox.Name = "_GroupTextBox";
            _GroupTextBox.TabIndex = 3;
            // 
            // _DescriptionLabel
            // 
            _DescriptionLabel.AutoSize = true;
            _DescriptionLabel.Name = "_DescriptionLabel";
            _DescriptionLabel.TabIndex = 4;
            _DescriptionLabel.Text = "Description:";
            // 
            // _DescriptionTextBox
            // 
            tableLayoutPanel1.SetColumnSpan(_DescriptionTextBox, 3);
            _DescriptionTextBox.Dock = DockStyle.Fill;
            _DescriptionTextBox.Multiline = true;
            _DescriptionTextBox.Name = "_DescriptionTextBox";
            _DescriptionTextBox.ScrollBars = ScrollBars.Vertical;
            _DescriptionTextBox.TabIndex = 5;
            // 
            // _SharedCheckBox
            // 
            _SharedCheckBox.AutoSize = true;
            _SharedCheckBox.Anchor = AnchorStyles.Left;
            _SharedCheckBox.Name = "_SharedCheckBox";
            _SharedCheckBox.TabIndex = 6;
            _SharedCheckBox.Text = "Shared";
            _SharedCheckBox.UseVisualStyleBackColor = true;
            // 
            // _AcceptButton
            // 
            _AcceptButton.Name = "_AcceptButton";
            _AcceptButton.Size = new Size(74, 27);
            _AcceptButton.TabIndex = 7;
            _AcceptButton.Text = "Save";
            _AcceptButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _AcceptButton.UseVisualStyleBackColor = true;
            _AcceptButton.Click += new EventHandler(_AcceptButton_Click);
            // 
            // _CancelButton
            // 
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new Size(78, 27);
            _CancelButton.TabIndex = 8;
            _CancelButton.Text = "Cancel";
            _CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;
            // 
            // FilterSaveForm
            // 
            AcceptButton = _AcceptButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _CancelButton;
            ClientSize = new Size(414, 250);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FilterSaveForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Save Filter";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
