using System;
using System.Collections;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>
    /// The common face of the linear marking panels: a read-only grid, filled anew from the data
    /// manager each time its current segment changes.
    /// </summary>
    public abstract class SegmentGridForm : RSLDCBaseDockableForm
    {
        private readonly LinearMarkDataManagerBase _DataManager;

        protected readonly DataGridView _Grid;

        protected SegmentGridForm(LinearMarkDataManagerBase dataManager)
        {
            _DataManager = dataManager;
            _Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
            Controls.Add(_Grid);
            Text = GetType().Name;
            // Without a data manager the panel never refreshes on its own, and the grid stays
            // empty.
            if (_DataManager != null)
            {
                _DataManager.SegmentSelectionChanged += DataManager_SegmentSelectionChanged;
            }
            // The first fill happens on Load; later fills follow each segment change.
            Load += (sender, e) => RefreshForm();
        }

        protected LinearMarkDataManagerBase DataManager { get { return _DataManager; } }

        /// <summary>The rows to show for the current segment (null: none).</summary>
        protected abstract IList GetRows();

        /// <summary>Fills the grid anew.</summary>
        public virtual void RefreshForm()
        {
            // GetRows runs only with a data manager, so overrides may use DataManager without
            // checking for null.
            _Grid.DataSource = _DataManager == null ? null : GetRows();
        }

        private void DataManager_SegmentSelectionChanged(object sender, EventArgs e)
        {
            // A failing read is shown here rather than thrown back into whatever changed the
            // segment. The fill on Load is not guarded this way.
            try
            {
                RefreshForm();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing keeps the data manager from holding the disposed panel and refreshing
            // its grid.
            if (disposing && _DataManager != null)
            {
                _DataManager.SegmentSelectionChanged -= DataManager_SegmentSelectionChanged;
            }
            base.Dispose(disposing);
        }
    }
}
