using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.FlexReport;
using C1.Win.FlexViewer;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.Reports
{
    /// <summary>
    /// Shows the report of a report engine whose data is generated: on the first Shown the report
    /// definition is read from the engine's report file (the report its options name), unless the
    /// engine builds its reports in code, and the engine lays it out and binds its data.
    /// </summary>
    public class ReportEngineReportViewerForm : RSLDCBaseForm
    {
        private readonly ReportEngine _ReportEngine;
        private readonly FilterBuilder _FilterBuilder;
        private C1FlexReport _Report;
        private C1FlexViewer _Viewer;

        public ReportEngineReportViewerForm(ReportEngine reportEngine) : this(reportEngine, null)
        {
        }

        /// <param name="filterBuilder">The filter the data was generated with, whose criteria the report prints; null for none.</param>
        public ReportEngineReportViewerForm(ReportEngine reportEngine, FilterBuilder filterBuilder)
        {
            if (reportEngine == null) throw new ArgumentNullException("reportEngine");
            _ReportEngine = reportEngine;
            _FilterBuilder = filterBuilder;
            InitializeComponent();
            Shown += Form_Shown;
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                _Report = new C1FlexReport();
                if (_ReportEngine.HasReportFile)
                    _Report.Load(_ReportEngine.ReportFile, _ReportEngine.Options.ReportID);
                using (Graphics graphics = CreateGraphics())
                    _ReportEngine.BuildReport(_Report, _FilterBuilder, graphics);
                Text = string.IsNullOrEmpty(_Report.ReportName) ? Text : _Report.ReportName;
                _Viewer.DocumentSource = _Report;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Viewer.DocumentSource = null;
                (_Report as IDisposable)?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _Viewer = new C1FlexViewer();
            SuspendLayout();
            _Viewer.Dock = DockStyle.Fill;
            _Viewer.Name = "_Viewer";
            ClientSize = new Size(864, 672);
            Controls.Add(_Viewer);
            Name = "ReportEngineReportViewerForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Report Preview";
            ResumeLayout(false);
        }
    }
}
