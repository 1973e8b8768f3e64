using System;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Edits one routine maintenance job (lost form, written from its callers): the job's fields in a property
    /// grid, OK to keep the edits, Remove to ask for the job's removal. The callers save or delete the job
    /// by <see cref="DataStatus"/>.
    /// </summary>
    public class RoutineMaintenanceEditForm : RSLDCBaseForm
    {
        /// <summary>What the user did with the job.</summary>
        public enum DATA_STATUS
        {
            NO_CHANGE,
            DATA_EDITED,
            REMOVE_REQUEST
        }

        private readonly RoutineMaintenance _RoutineMaintenance;
        private readonly PropertyGrid _PropertyGrid;

        public RoutineMaintenanceEditForm(RoutineMaintenance routineMaintenance)
        {
            _RoutineMaintenance = routineMaintenance;
            DataStatus = DATA_STATUS.NO_CHANGE;

            Text = "Routine Maintenance";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 460);
            MinimizeBox = false;

            _PropertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, SelectedObject = routineMaintenance };
            _PropertyGrid.PropertyValueChanged += (sender, e) => DataStatus = DATA_STATUS.DATA_EDITED;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var remove = new Button { Text = "Remove" };
            remove.Click += _RemoveButton_Click;
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { cancel, ok, remove });

            Controls.Add(_PropertyGrid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Whether the job was edited or its removal was asked for (when the form closed with OK).</summary>
        public DATA_STATUS DataStatus { get; private set; }

        /// <summary>The job edited.</summary>
        public RoutineMaintenance RoutineMaintenance { get { return _RoutineMaintenance; } }

        private void _RemoveButton_Click(object sender, EventArgs e)
        {
            DataStatus = DATA_STATUS.REMOVE_REQUEST;
            DialogResult = DialogResult.OK;
        }
    }
}
