using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Sign.PCL.OM;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// The maintenance pane of the sign module (its own file is lost; written in its plainest form
    /// from the dock parent that hosts it): the maintenance records of the data manager's current
    /// support in a grid (SIGN_ListMaintenance), with buttons that add, edit and delete them through
    /// the activity form. A change asks the data manager to raise MaintenanceChanged, which reloads
    /// the grid.
    /// </summary>
    internal class MaintenanceForm : RSLDCBaseDockableForm
    {
        private SignDataManager _SignDataManager;
        private ViewManager _ViewManager;

        private TableLayoutPanel _TableLayoutPanel;
        private FlowLayoutPanel _ButtonPanel;
        private Button _AddMaintenanceButton;
        private Button _EditMaintenanceButton;
        private Button _DeleteMaintenanceButton;
        private DataGridView _MaintenanceGridView;

        public MaintenanceForm(SignDataManager signDataManager, ViewManager viewManager, SignModuleDockParent dockParent)
        {
            InitializeComponent();

            _SignDataManager = signDataManager;
            _ViewManager = viewManager;
            // Both handlers are removed in Dispose. Without that, the data manager would keep the
            // closed pane alive and keep calling into it.
            _SignDataManager.SignSelectionChanged += _SignDataManager_SignSelectionChanged;
            _SignDataManager.MaintenanceChanged += _SignDataManager_MaintenanceChanged;
            // Fills the grid for whatever support is current when the pane is built.
            PopulateData();
        }

        /// <summary>
        /// Fills the grid with the maintenance records of the current support; with no support the
        /// grid is empty.
        /// </summary>
        public void PopulateData()
        {
            Support support = _SignDataManager.CurrentSupport;
            // A null DataSource empties the grid when there is no support.
            _MaintenanceGridView.DataSource = support == null ? null : PCL.OM.DAL.OMDAL.Maintenance.GetMaintenanceItemsDT(support.ID);

            // The button state checks permission silently. The click handlers check again and show
            // the message.
            bool canWrite = support != null && GetWritePermissions(false);
            _AddMaintenanceButton.Enabled = canWrite;
            // Edit and Delete need a row to act on.
            _EditMaintenanceButton.Enabled = canWrite && _MaintenanceGridView.Rows.Count > 0;
            _DeleteMaintenanceButton.Enabled = canWrite && _MaintenanceGridView.Rows.Count > 0;
        }

        /// <summary>
        /// Returns true only when the user has Write permission on the Sign module (as the
        /// inspection pane asks).
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            // Only Write grants access; every other permission level denies.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign] == ModulePermissions.Write) return true;
            if (showMessage) MessageBox.Show("You do not have write permissions for the Sign Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// The ID of the maintenance record in the selected row, or 0 with none selected.
        /// </summary>
        private int SelectedMaintenanceID
        {
            get
            {
                DataGridViewRow row = _MaintenanceGridView.CurrentRow;
                DataRowView rowView = row == null ? null : row.DataBoundItem as DataRowView;
                // Reads the "ID" column of the bound table. 0 stands for no selection in the
                // handlers.
                return rowView == null ? 0 : Convert.ToInt32(rowView["ID"]);
            }
        }

        private void _AddMaintenanceButton_Click(object sender, EventArgs e)
        {
            // Checked again because the button state only changes in PopulateData and may lag
            // behind the current support or permission.
            if (_SignDataManager.CurrentSupport == null || !GetWritePermissions(true)) return;
            SupportDetails d = new SupportDetails(_SignDataManager.CurrentSupport.ID);
            using (ActivityForm af = new ActivityForm(ActivityFormLoad.MaintenanceAdd, d))
            {
                af.ShowDialog(this);
            }
            // Runs whatever the dialog returned. The grid reloads through MaintenanceChanged, not
            // directly here.
            _SignDataManager.UpdateMaintenance();
        }

        private void _EditMaintenanceButton_Click(object sender, EventArgs e)
        {
            int id = SelectedMaintenanceID;
            if (_SignDataManager.CurrentSupport == null || id == 0 || !GetWritePermissions(true)) return;
            SupportDetails d = new SupportDetails(_SignDataManager.CurrentSupport.ID);
            using (ActivityForm af = new ActivityForm(ActivityFormLoad.MaintenanceEdit, d, id))
            {
                af.ShowDialog(this);
            }
            _SignDataManager.UpdateMaintenance();
        }

        private void _DeleteMaintenanceButton_Click(object sender, EventArgs e)
        {
            int id = SelectedMaintenanceID;
            // Deleting needs only the row's ID, not the current support.
            if (id == 0 || !GetWritePermissions(true)) return;
            if (MessageBox.Show("Delete Maintenance?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            // Only the ID is set on the record passed to Delete.
            PCL.OM.DAL.OMDAL.Maintenance.Delete(new Maintenance { ID = id });
            _SignDataManager.UpdateMaintenance();
        }

        private void _SignDataManager_SignSelectionChanged(object sender, EventArgs e)
        {
            PopulateData();
        }

        private void _SignDataManager_MaintenanceChanged(object sender, EventArgs e)
        {
            PopulateData();
        }

        protected override void Dispose(bool disposing)
        {
            // A failure while unhooking is logged and swallowed so that base.Dispose still runs.
            if (disposing && _SignDataManager != null)
            {
                try
                {
                    _SignDataManager.SignSelectionChanged -= _SignDataManager_SignSelectionChanged;
                    _SignDataManager.MaintenanceChanged -= _SignDataManager_MaintenanceChanged;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking SignDataManager events: " + ex.ToString(), GetType().Name);
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _TableLayoutPanel = new TableLayoutPanel();
            _ButtonPanel = new FlowLayoutPanel();
            _AddMaintenanceButton = new Button();
            _EditMaintenanceButton = new Button();
            _DeleteMaintenanceButton = new Button();
            _MaintenanceGridView = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(_MaintenanceGridView)).BeginInit();
            _TableLayoutPanel.SuspendLayout();
            _ButtonPanel.SuspendLayout();
            SuspendLayout();

            _AddMaintenanceButton.AutoSize = true;
            _AddMaintenanceButton.Name = "_AddMaintenanceButton";
            _AddMaintenanceButton.Text = "Add Maintenance";
            _AddMaintenanceButton.UseVisualStyleBackColor = true;
            _AddMaintenanceButton.Click += _AddMaintenanceButton_Click;

            _EditMaintenanceButton.AutoSize = true;
            _EditMaintenanceButton.Name = "_EditMaintenanceButton";
            _EditMaintenanceButton.Text = "Edit";
            _EditMaintenanceButton.UseVisualStyleBackColor = true;
            _EditMaintenanceButton.Click += _EditMaintenanceButton_Click;

            _DeleteMaintenanceButton.AutoSize = true;
            _DeleteMaintenanceButton.Name = "_DeleteMaintenanceButton";
            _DeleteMaintenanceButton.Text = "Delete";
            _DeleteMaintenanceButton.UseVisualStyleBackColor = true;
            _DeleteMaintenanceButton.Click += _DeleteMaintenanceButton_Click;

            _ButtonPanel.AutoSize = true;
            _ButtonPanel.Dock = DockStyle.Fill;
            _ButtonPanel.Name = "_ButtonPanel";
            _ButtonPanel.Controls.Add(_AddMaintenanceButton);
            _ButtonPanel.Controls.Add(_EditMaintenanceButton);
            _ButtonPanel.Controls.Add(_DeleteMaintenanceButton);

            _MaintenanceGridView.AllowUserToAddRows = false;
            _MaintenanceGridView.AllowUserToDeleteRows = false;
            _MaintenanceGridView.ReadOnly = true;
            _MaintenanceGridView.MultiSelect = false;
            _MaintenanceGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _MaintenanceGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            _MaintenanceGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            _MaintenanceGridView.Dock = DockStyle.Fill;
            _MaintenanceGridView.Name = "_MaintenanceGridView";
            _MaintenanceGridView.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && _EditMaintenanceButton.Enabled) _EditMaintenanceButton_Click(s, e); };

            _TableLayoutPanel.ColumnCount = 1;
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _TableLayoutPanel.Controls.Add(_ButtonPanel, 0, 0);
            _TableLayoutPanel.Controls.Add(_MaintenanceGridView, 0, 1);
            _TableLayoutPanel.Dock = DockStyle.Fill;
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 2;
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            AutoHidePortion = 0.45;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(278, 583);
            CloseButton = false;
            CloseButtonVisible = false;
            Controls.Add(_TableLayoutPanel);
            HideOnClose = true;
            Name = "MaintenanceForm";
            TabText = "Maintenance";
            Text = "Maintenance";
            ((System.ComponentModel.ISupportInitialize)(_MaintenanceGridView)).EndInit();
            _ButtonPanel.ResumeLayout(false);
            _ButtonPanel.PerformLayout();
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
