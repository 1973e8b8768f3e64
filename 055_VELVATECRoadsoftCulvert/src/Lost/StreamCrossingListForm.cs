using DALRINOR.Common.Utils;
using System;
using System.Data;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Dockable list of the stream crossing surveys of the culvert the data manager holds (CulvertStreamCrossing_SurveyList),
    /// refreshed when the culvert selection changes. Double-clicking a survey opens it in the survey form.
    /// </summary>
    internal class StreamCrossingListForm : RSLDCBaseDockableForm
    {
        private readonly CulvertDataManager _CulvertDataManager;
        private readonly CulvertModuleManager _ModuleManager;
        private readonly DataGridView _SurveyGrid;

        /// <summary>Raised when the selected survey row changes.</summary>
        public event EventHandler SurveySelectionChanged;

        public StreamCrossingListForm(CulvertDataManager culvertDataManager, CulvertModuleManager moduleManager)
            : base()
        {
            _CulvertDataManager = culvertDataManager;
            _ModuleManager = moduleManager;

            Text = "Stream Crossing List";
            _SurveyGrid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
            // Handlers get this form, not the grid, as the sender.
            _SurveyGrid.SelectionChanged += (s, e) => SurveySelectionChanged?.Invoke(this, EventArgs.Empty);
            _SurveyGrid.CellDoubleClick += _SurveyGrid_CellDoubleClick;
            Controls.Add(_SurveyGrid);

            _CulvertDataManager.CulvertSelectionChanged += _CulvertDataManager_CulvertSelectionChanged;
            PopulateData();
        }

        /// <summary>The survey of the selected row (its culvert and survey IDs), or null.</summary>
        public StreamCrossingSurvey SelectedSurvey
        {
            get
            {
                // Null when no row is current or the row is not backed by a DataRowView.
                if (_SurveyGrid.CurrentRow == null || !(_SurveyGrid.CurrentRow.DataBoundItem is DataRowView row))
                    return null;
                // Both columns must hold int values; a DBNull or another type makes the unboxing
                // cast throw.
                return new StreamCrossingSurvey((int)row["CulvertID"], (int)row["SurveyID"]);
            }
        }

        private void PopulateData()
        {
            var culvert = _CulvertDataManager.CurrentCulvertData;
            // With no current culvert the grid is unbound and empty.
            _SurveyGrid.DataSource = culvert == null ? null : OM.PCL.DAL.OMDAL.StreamCrossingSurvey.GetStreamCrossingSurveys(culvert.ID);
        }

        private void _CulvertDataManager_CulvertSelectionChanged(object sender, EventArgs e)
        {
            // Errors are shown to the user here instead of escaping from the data manager's event.
            try
            {
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SurveyGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var survey = SelectedSurvey;
                // RowIndex -1 is the column header; double-clicking it opens nothing.
                if (e.RowIndex < 0 || survey == null)
                    return;
                new SurveyDockParentForm(survey, _CulvertDataManager.CurrentCulvertData, false, _ModuleManager).Show(this);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removing the handler stops the data manager's event from keeping this form reachable
            // and refreshing it after disposal.
            if (disposing)
                _CulvertDataManager.CulvertSelectionChanged -= _CulvertDataManager_CulvertSelectionChanged;
            base.Dispose(disposing);
        }
    }
}
