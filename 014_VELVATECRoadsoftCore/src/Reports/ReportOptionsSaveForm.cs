/*
 * Collects a name and description for saving report options in a modal dialog. The constructor
 * stores the caller's starting values, Form_Load copies them into the text boxes, and the Save
 * click checks that both boxes are non-empty before closing with DialogResult.OK. Cancel or Esc
 * closes with DialogResult.Cancel, and the caller then reads SavedName and SavedDescription.
 */
using System;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core.Properties;

namespace VELVATEC.Roadsoft.Core.Reports
{
    public partial class ReportOptionsSaveForm : RSLDCBaseForm
    {
        private string _Name;
        private string _Description;

        public ReportOptionsSaveForm(string name, string description)
        {
            InitializeComponent();

            _SaveButton.Image = Shared.Properties.Resources.disk;
            _CancelButton.Image = Shared.Properties.Resources.cancel;

            // Kept in fields instead of being written to the boxes here; Form_Load copies them in
            // once the form loads.
            _Name = name;
            _Description = description;
        }

        public string SavedDescription
        {
            // Trimmed, so any surrounding spaces the user typed are not part of what the caller
            // receives.
            get { return _DescriptionTextBox.Text.Trim(); }
        }

        public string SavedName
        {
            get { return _NameTextBox.Text.Trim(); }
        }

        private void Form_Load(object sender, EventArgs e)
        {
            _NameTextBox.Text = _Name;
            _DescriptionTextBox.Text = _Description;
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // On a blank field the dialog stays open and focus moves to that box, so the user
                // can correct it and click Save again.
                if (_NameTextBox.Text.IsNullOrEmpty())
                {
                    MessageBox.Show(this, "User-Defined Report Name cannot be blank.", "Name is required", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _NameTextBox.Focus();
                    return;
                }

                if (_DescriptionTextBox.Text.IsNullOrEmpty())
                {
                    MessageBox.Show(this, "User-Defined Report Description cannot be blank.", "Description is required", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _DescriptionTextBox.Focus();
                    return;
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
    }
}
