using System;
using System.Data;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.TalvaDor.Forms
{
    /// <summary>
    /// Shows the completed ("Current") or planned ("Planned") road projects of a date range for the
    /// RALLANEX export, opened by RALLANEXExportDatesForm. The original screen is lost; this is its
    /// plainest form: a grid of the project rows.
    /// </summary>
    public class RALLANEXDisplayProjectResults : RSLDCBaseForm
    {
        private DataGridView _Grid;
        private ViewManager _ViewManager;
        private TalvaDorModuleManager _TalvaDor;
        private TalvaDorModuleSettings _UserSettings;

        /// <summary>
        /// "Current" (completed projects) or "Planned" (planned/scheduled projects).
        /// </summary>
        public string ExportType { get; private set; }

        /// <summary>
        /// First day of the range.
        /// </summary>
        public DateTime StartDate { get; private set; }

        /// <summary>
        /// Last day of the range.
        /// </summary>
        public DateTime EndDate { get; private set; }

        internal RALLANEXDisplayProjectResults(ViewManager viewManager, TalvaDorModuleManager talvaDor,
            TalvaDorModuleSettings settings, string exportType, DateTime startDate, DateTime endDate)
            : base()
        {
            _ViewManager = viewManager;
            _TalvaDor = talvaDor;
            _UserSettings = settings;
            ExportType = exportType;
            StartDate = startDate;
            EndDate = endDate;

            _Grid = new DataGridView();
            _Grid.Dock = DockStyle.Fill;
            _Grid.ReadOnly = true;
            _Grid.AllowUserToAddRows = false;
            _Grid.AllowUserToDeleteRows = false;
            _Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            _Grid.SetDataGridViewDefaults();

            this.Name = "RALLANEXDisplayProjectResults";
            this.Text = "RALLANEXDisplayProjectResults";
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Controls.Add(_Grid);

            _Grid.DataSource = GetProjectData();
        }

        /// <summary>
        /// The road project rows of the range (the treatments of the ExportingProjects tables), read as
        /// the bridge projects are (RALLANEX_GetBridgeProjectData with the range), then joined by
        /// RALLANEXProjectDataAggregator: adjoining segments of one project made one row, with its distance.
        /// </summary>
        private DataTable GetProjectData()
        {
            // name chosen: RALLANEX_GetRoadProjectData, as RALLANEX_GetBridgeProjectData; @exportType tells "Current" from "Planned"
            DataTable treatments = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "RALLANEX_GetRoadProjectData",
                "@startTime", StartDate, "@endTime", EndDate, "@exportType", ExportType);
            return RALLANEXProjectDataAggregator.AddDistancesToTable(RALLANEXProjectDataAggregator.AggregateSequentialSegmentsOnPRNo(treatments));
        }
    }
}
