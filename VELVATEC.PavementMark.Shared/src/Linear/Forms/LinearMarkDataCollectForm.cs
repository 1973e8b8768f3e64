using System;
using System.Collections;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.PavementMark.Shared.Linear.Forms
{
    /// <summary>
    /// The linear markings of the current segment: the row chosen becomes the data manager's current
    /// marking; a changed row is saved and reported (LinearMarkEdit); Print asks for the chosen
    /// marking's report (PrintRequested). Its dock panel hosts the module's detail panels.
    /// </summary>
    public class LinearMarkDataCollectForm : SegmentGridForm
    {
        public DockPanel _DockPanel;

        private readonly Button _PrintButton;

        public event EventHandler LinearMarkEdit;
        public event Action<int> PrintRequested;

        public LinearMarkDataCollectForm(LinearMarkDataManagerBase dataManager, ModulePermissions permissions)
            : base(dataManager)
        {
            Permissions = permissions;
            // The base grid is read-only; only ReadWrite permission makes this one editable.
            _Grid.ReadOnly = permissions != ModulePermissions.ReadWrite;
            _Grid.Dock = DockStyle.Top;
            // A 200-pixel grid at the top; the dock panel fills what the grid and Print button
            // leave.
            _Grid.Height = 200;
            _DockPanel = new DockPanel { Dock = DockStyle.Fill, DocumentStyle = DocumentStyle.DockingWindow };
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(_DockPanel);
            _PrintButton = new Button { Text = "Print", Dock = DockStyle.Bottom };
            Controls.Add(_DockPanel);
            Controls.Add(_PrintButton);
            // The frontmost docked control is laid out last, so the Fill panel takes only the
            // space left between the grid and the button.
            _DockPanel.BringToFront();
            _Grid.SelectionChanged += Grid_SelectionChanged;
            _Grid.CellEndEdit += Grid_CellEndEdit;
            _PrintButton.Click += PrintButton_Click;
        }

        public ModulePermissions Permissions { get; private set; }

        private LinearMark SelectedMark
        {
            // Null when there is no current row or the row is not bound to a LinearMark.
            get { return _Grid.CurrentRow == null ? null : _Grid.CurrentRow.DataBoundItem as LinearMark; }
        }

        protected override IList GetRows()
        {
            Segment segment = DataManager.CurrentSegment;
            // No current segment: no rows.
            return segment == null ? null : DAL.OMDAL.LinearMark.RetrieveBySegment(segment);
        }

        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            // With no marking chosen, the data manager's current marking becomes null.
            DataManager.CurrentLinearMark = SelectedMark;
        }

        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            LinearMark mark = SelectedMark;
            if (mark == null) return;
            // Each finished cell edit saves the whole marking at once, before listeners hear of
            // it.
            DAL.OMDAL.LinearMark.Update(mark);
            LinearMarkEdit?.Invoke(this, EventArgs.Empty);
        }

        private void PrintButton_Click(object sender, EventArgs e)
        {
            LinearMark mark = SelectedMark;
            if (mark != null)
            {
                // Only a chosen marking is printed, by its ID.
                PrintRequested?.Invoke(mark.ID);
            }
        }
    }
}
