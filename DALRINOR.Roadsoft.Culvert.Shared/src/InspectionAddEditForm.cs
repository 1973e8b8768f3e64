using System;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace DALRINOR.Roadsoft.Culvert.Shared
{
    /// <summary>
    /// Dialog that adds or edits one inspection of a culvert in a property grid and stores it through the culvert
    /// data access layer (dbo.CULV_Inspection).
    /// </summary>
    public class InspectionAddEditForm : Form
    {
        private readonly Inspection _Inspection;
        private readonly PropertyGrid _PropertyGrid;

        private InspectionAddEditForm(Inspection inspection, string title)
        {
            _Inspection = inspection;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            Width = 500;
            Height = 600;

            _PropertyGrid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = inspection };
            var saveButton = new Button { Text = "Save", AutoSize = true };
            saveButton.Click += SaveButton_Click;
            var cancelButton = new Button { Text = "Cancel", AutoSize = true, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancelButton, saveButton });
            Controls.Add(_PropertyGrid);
            Controls.Add(buttons);
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Adds an inspection of the culvert, dated today and by the inspector given; true when it was saved.
        /// The third argument (the list passes true) is not shown by any file; it is not used.
        /// </summary>
        public static bool AddInspection(VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert culvert, string inspectorName, bool option)
        {
            var inspection = new Inspection { CulvertID = culvert.ID, InspectionDate = DateTime.Today, Inspector = inspectorName };
            using (var form = new InspectionAddEditForm(inspection, "Add Inspection"))
                return form.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Edits an inspection of the culvert; true when it was saved.
        /// The third argument (the list passes true) is not shown by any file; it is not used.
        /// </summary>
        public static bool EditInspection(VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert culvert, Inspection inspection, bool option)
        {
            using (var form = new InspectionAddEditForm(inspection, "Edit Inspection"))
                return form.ShowDialog() == DialogResult.OK;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                DAL.OMDAL.Inspection.Save(_Inspection);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
