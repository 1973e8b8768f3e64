using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.FlexReport;
using C1.Win.FlexViewer;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.Reports
{
    /// <summary>
    /// Preview window for the report of a report engine whose data is already generated. On the
    /// first Shown event the report is loaded from the engine's report file (or built by the engine
    /// when it has none), bound to the engine's data set, given the engine's field texts, pictures
    /// and visibility, the report options' headings and, when the report allows one, the filter's
    /// criteria, and then laid out by the engine.
    /// </summary>
    public class ReportEngineReportViewerForm : RSLDCBaseForm
    {
        private readonly ReportEngine _ReportEngine;
        private readonly FilterBuilder _FilterBuilder;
        private C1FlexViewer _Viewer;
        private System.ComponentModel.IContainer components;

        public ReportEngineReportViewerForm(ReportEngine reportEngine)
            : this(reportEngine, null)
        {
        }

        /// <param name="filterBuilder">The filter the data was generated with, or null.</param>
        public ReportEngineReportViewerForm(ReportEngine reportEngine, FilterBuilder filterBuilder)
        {
            if (reportEngine == null)
                throw new ArgumentNullException("reportEngine");
            _ReportEngine = reportEngine;
            _FilterBuilder = filterBuilder;
            InitializeComponent();
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                _Viewer.DocumentSource = CreateReport();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                if (!IsDisposed)
                    Cursor = Cursors.Default;
            }
        }

        private C1FlexReport CreateReport()
        {
            ReportEngineOptions options = _ReportEngine.Options;
            var report = new C1FlexReport();
            if (_ReportEngine.HasReportFile)
            {
                // The report is found in the engine's file under the override ID, which is the
                // report ID unless an override is set.
                report.Load(Path.Combine(CoreUtils.ReportsPath, _ReportEngine.ReportFilenameWithoutExtension + ".xml"), options.OverrideReportID);
            }
            else
            {
                using (Graphics graphics = CreateGraphics())
                {
                    _ReportEngine.BuildReport(report, _FilterBuilder, graphics);
                }
            }

            if (_ReportEngine.ReportDataTable != null)
                report.DataSource.Recordset = _ReportEngine.ReportDataTable;

            foreach (var pair in _ReportEngine.SubreportDataSourceIndexes)
            {
                C1FlexReport subreport = GetSubreport(report.Fields[pair.Key]);
                if (subreport != null)
                    subreport.DataSource.Recordset = _ReportEngine.ReportDataSet.Tables[pair.Value];
            }

            SetText(report, "RSVer", "Roadsoft Version " + CoreUtils.ReleaseVersionString);
            foreach (var pair in _ReportEngine.ReportFieldTextValues)
                SetText(report, pair.Key, pair.Value);
            foreach (var pair in _ReportEngine.ReportFieldImageValues)
            {
                var imageField = report.Fields[pair.Key] as ImageField;
                if (imageField != null)
                    imageField.Picture = pair.Value;
            }
            foreach (var pair in _ReportEngine.ReportFieldVisibility)
            {
                FieldBase field = report.Fields[pair.Key];
                if (field != null)
                    field.Visible = pair.Value;
            }

            if (options != null)
            {
                // Each field is set only if the report defines it, as in the report preview.
                SetText(report, "ReportCode", options.ReportID);
                SetText(report, "Heading", options.Header);
                SetText(report, "SubHeading", options.Subheader);
                SetText(report, "Footer", options.Footer);
                if (options.AllowsFilter)
                    SetFilterCriteria(report);
            }

            _ReportEngine.SetupC1ReportCustomLayout(report);
            return report;
        }

        /// <summary>
        /// Shows the filter's criteria in the FltCrit subreport and, for a second criteria group,
        /// in FltCritOr, as the report preview does with its filter data set.
        /// </summary>
        private void SetFilterCriteria(C1FlexReport report)
        {
            if (_FilterBuilder == null)
                return;
            DataSet criteria = _FilterBuilder.HasCriteriaFromInterface ? _FilterBuilder.CriteriaFromInterface
                : _FilterBuilder.HasCriteria ? _FilterBuilder.CriteriaDataForReports : null;
            if (criteria == null)
                return;
            string[] names = { "FltCrit", "FltCritOr" };
            string[] titles = { "Report Filter", "--- Or ---" };
            for (int i = 0; i < names.Length && i < criteria.Tables.Count; i++)
            {
                FieldBase field = report.Fields[names[i]];
                C1FlexReport subreport = GetSubreport(field);
                if (subreport == null || criteria.Tables[i].Rows.Count == 0)
                    continue;
                subreport.DataSource.Recordset = criteria.Tables[i];
                field.Visible = true;
                SetText(subreport, "txtReportFilter", titles[i]);
            }
        }

        private static C1FlexReport GetSubreport(FieldBase field)
        {
            if (field is SubreportField)
                return ((SubreportField)field).Subreport;
            var textField = field as Field;
            return textField != null ? textField.Subreport : null;
        }

        private static void SetText(C1FlexReport report, string fieldName, string text)
        {
            var field = report.Fields[fieldName] as Field;
            if (field != null)
                field.Text = text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._Viewer = new C1.Win.FlexViewer.C1FlexViewer();
            ((System.ComponentModel.ISupportInitialize)(this._Viewer)).BeginInit();
            this.SuspendLayout();
            // 
            // _Viewer
            // 
            this._Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Viewer.Location = new System.Drawing.Point(0, 0);
            this._Viewer.Name = "_Viewer";
            this._Viewer.Size = new System.Drawing.Size(864, 672);
            this._Viewer.TabIndex = 0;
            // 
            // ReportEngineReportViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 672);
            this.Controls.Add(this._Viewer);
            this.Icon = Resources.preview_icon;
            this.MinimizeBox = false;
            this.Name = "ReportEngineReportViewerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report Preview";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new System.EventHandler(this.Form_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._Viewer)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
