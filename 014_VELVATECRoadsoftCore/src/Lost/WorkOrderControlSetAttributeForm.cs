using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Asks for one value of a work order attribute. With addMandatoryComboBoxItem the names given
    /// are lookup tables (Code, Description) and a value of them must be chosen: SelectedValue is its
    /// code. Otherwise the names are the values offered, and SelectedValue is the text chosen or, where
    /// the style allows, typed. With canAdd, a lookup that a loaded module holds for the table can be
    /// edited from here (Add...), as the modules edit their lookups, and its values are read again.
    /// </summary>
    public class WorkOrderControlSetAttributeForm : RSLDCBaseForm
    {
        private readonly bool _IsLookup;
        private readonly IEnumerable<string> _TableNames;
        private readonly IEnhancedLookup<EnhancedLookupValue> _AddLookup;
        private readonly RoadsoftModuleType _AddModuleType;
        private Button _AddButton;
        private ViewManager _ViewManager;
        private Label _ListLabel;
        private ComboBox _ValueComboBox;
        private Button _OKButton;
        private Button _CancelButton;

        public WorkOrderControlSetAttributeForm(ViewManager viewManager, string[] tableNames, string labelText, string pluralLabelText,
                                                ComboBoxStyle dropDownStyle, bool addMandatoryComboBoxItem, bool canAdd = false)
        {
            InitializeComponent();

            _ViewManager = viewManager;
            _IsLookup = addMandatoryComboBoxItem;
            Text = labelText;
            _ListLabel.Text = pluralLabelText;
            _ValueComboBox.DropDownStyle = _IsLookup ? ComboBoxStyle.DropDownList : dropDownStyle;

            IEnumerable<string> names = tableNames ?? new string[0];
            _TableNames = names;
            if (_IsLookup)
            {
                FillLookupValues();
                if (canAdd)
                {
                    foreach (string tableName in names)
                        if ((_AddLookup = EnhancedLookupTableEditForm.FindLookup(tableName, out _AddModuleType)) != null) break;
                }
            }
            else
            {
                _ValueComboBox.Items.AddRange(names.Where(name => name != null).Distinct().ToArray<object>());
            }
            _AddButton.Visible = _AddLookup != null;
            if (_ValueComboBox.Items.Count > 0)
                _ValueComboBox.SelectedIndex = 0;
        }

        private void FillLookupValues()
        {
            _ValueComboBox.Items.Clear();
            foreach (string tableName in _TableNames)
                _ValueComboBox.Items.AddRange(DropDownLookupValue.GetDropDownList(tableName).ToArray<object>());
        }

        /// <summary>
        /// Edits the lookup (its editor adds, changes and removes values as the user's permissions on its module
        /// allow), then offers its values again: a value added is chosen, else the one chosen before.
        /// </summary>
        private void _AddButton_Click(object sender, EventArgs e)
        {
            try
            {
                var before = new HashSet<int>(_ValueComboBox.Items.OfType<DropDownLookupValue>().Select(v => v.ID));
                int? chosen = (_ValueComboBox.SelectedItem as DropDownLookupValue)?.ID;
                EnhancedLookupTableEditForm.EditLookup(_AddModuleType, _AddLookup, CoreUtils.GlobalUserInfo[_AddModuleType]);
                FillLookupValues();
                var values = _ValueComboBox.Items.OfType<DropDownLookupValue>().ToList();
                _ValueComboBox.SelectedItem = values.FirstOrDefault(v => !before.Contains(v.ID)) ?? values.FirstOrDefault(v => v.ID == chosen) ?? values.FirstOrDefault();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// The code of the chosen lookup value, or the chosen or typed text; null when nothing is chosen.
        /// </summary>
        public string SelectedValue
        {
            get
            {
                if (_IsLookup)
                    return (_ValueComboBox.SelectedItem as DropDownLookupValue)?.ID.ToString();
                return _ValueComboBox.DropDownStyle == ComboBoxStyle.DropDownList
                    ? _ValueComboBox.SelectedItem as string
                    : _ValueComboBox.Text;
            }
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(SelectedValue))
                {
                    MessageBox.Show(this, "Please choose a value.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void InitializeComponent()
        {
            _ListLabel = new Label();
            _ValueComboBox = new ComboBox();
            _OKButton = new Button();
            _CancelButton = new Button();
            _AddButton = new Button();
            SuspendLayout();

            _ListLabel.AutoSize = true;
            _ListLabel.Location = new System.Drawing.Point(12, 15);

            _ValueComboBox.Location = new System.Drawing.Point(12, 35);
            _ValueComboBox.Size = new System.Drawing.Size(300, 21);
            _ValueComboBox.TabIndex = 0;

            _OKButton.Text = "OK";
            _OKButton.Location = new System.Drawing.Point(156, 70);
            _OKButton.Size = new System.Drawing.Size(75, 23);
            _OKButton.TabIndex = 1;
            _OKButton.Click += _OKButton_Click;

            _CancelButton.Text = "Cancel";
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new System.Drawing.Point(237, 70);
            _CancelButton.Size = new System.Drawing.Size(75, 23);
            _CancelButton.TabIndex = 2;

            _AddButton.Text = "&Add...";
            _AddButton.Location = new System.Drawing.Point(12, 70);
            _AddButton.Size = new System.Drawing.Size(75, 23);
            _AddButton.TabIndex = 3;
            _AddButton.Click += _AddButton_Click;

            AcceptButton = _OKButton;
            CancelButton = _CancelButton;
            ClientSize = new System.Drawing.Size(324, 105);
            Controls.Add(_ListLabel);
            Controls.Add(_ValueComboBox);
            Controls.Add(_OKButton);
            Controls.Add(_CancelButton);
            Controls.Add(_AddButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
