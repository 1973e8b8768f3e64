using System;
using System.Data;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.TalvaDor.Forms
{
    /// <summary>
    /// Shows the bridge project rows that RALLANEXExportDatesForm reads (RALLANEX_GetBridgeProjectData)
    /// in a grid. The original screen is lost; this is its plainest form: it shows the table it is given.
    /// </summary>
    public class RALLANEXDisplayBridgeResults : RSLDCBaseForm
    {
        private DataGridView _Grid;
        private ViewManager _ViewManager;
        private TalvaDorModuleManager _TalvaDor;

        /// <summary>
        /// The rows shown.
        /// </summary>
        public DataTable Results { get; private set; }

        internal RALLANEXDisplayBridgeResults(DataTable results, ViewManager viewManager, TalvaDorModuleManager talvaDor)
            : base()
        {
            Results = results;
            _ViewManager = viewManager;
            _TalvaDor = talvaDor;

            _Grid = new DataGridView();
            _Grid.Dock = DockStyle.Fill;
            _Grid.ReadOnly = true;
            _Grid.AllowUserToAddRows = false;
            _Grid.AllowUserToDeleteRows = false;
            _Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            _Grid.SetDataGridViewDefaults();
            _Grid.DataSource = results;

            this.Name = "RALLANEXDisplayBridgeResults";
            this.Text = "RALLANEXDisplayBridgeResults";
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Controls.Add(_Grid);
        }
    }
}
