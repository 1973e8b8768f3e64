/*
 * Hosts a ValueMappingControl in a modal dialog. The private constructor routes callers through
 * Edit, which centers the form on its parent, shows it over the active form and disposes it once
 * it closes.
 */
using VELVATEC.Roadsoft.Shared;
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    internal class ValueMappingForm : RSLDCBaseForm
    {
        private ValueMappingForm(ValueMappingBase mapping)
        {
            // Setting Data in the initializer builds the grid, including its modal wait dialog,
            // before this form is shown.
            var control = new ValueMappingControl()
            {
                Data = mapping
            };
            this.Controls.Add(control);

            this.Icon = VELVATEC.Roadsoft.Core.Properties.Resources.dataedit_icon;
        }

        public static void Edit(ValueMappingBase mapping)
        {
            using (var form = new ValueMappingForm(mapping))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(Form.ActiveForm);
            }
        }
    }
}
