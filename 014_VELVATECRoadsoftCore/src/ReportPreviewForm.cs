/*
 * Shows a FlexReport in a viewer that fills the form. The report comes from a report file and data
 * sets passed in at construction. The constructor stores those inputs and hooks FormClosing so the
 * window state is saved as XML. Form_Load restores that state, converting a legacy .dat settings
 * file once, then limits the height to the screen's working area. Form_Shown, which fires after
 * Load, shows a wait cursor while SetupReportForViewer loads the report and fills its version
 * text, filter subreports, main and subreport recordsets and optional heading fields before giving
 * it to the viewer; any setup exception is shown to the user.
 */
#region Namespaces
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.FlexReport;
using C1.Win.FlexViewer;
using DALRINOR.Common.Utils;
using DALRINOR.DockPanelSuite;
using VELVATEC.Roadsoft.Core.Properties;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.PCL;
#endregion

namespace VELVATEC.Roadsoft.Core
{
    public class ReportPreviewForm : RSLDCBaseForm
    {
        #region Private Members
        private string _ReportFile;
        private string _ReportName;
        /// <summary>
        /// Set by ToggleControls as the inverse of its argument, so it is true only while the wait
        /// cursor is shown.
        /// </summary>
        private bool _IsBizzy = false;
        /// <summary>
        /// Entry i, from index 1 upward, names the field whose subreport receives
        /// _ReportDataSet.Tables[i]; entry 0 is never read here.
        /// </summary>
        private string[] _DataSources;
        private DataSet _ReportDataSet;
        /// <summary>
        /// Table 0 feeds the FltCrit subreport and an optional table 1 feeds the FltCritOr
        /// subreport; null skips both.
        /// </summary>
        private DataSet _FilterDataSet;
        /// <summary>
        /// Stays null when the first constructor is used, and then SetupReportForViewer leaves the
        /// code, heading, subheading and footer fields untouched.
        /// </summary>
        private ReportEngineOptions _Options;
        /// <summary>
        /// Null until Form_Load assigns it; written to the XML settings file by the FormClosing
        /// handler.
        /// </summary>
        private FormState _FormState;
        private string _FormStateSettingsFile;
        /// <summary>
        /// Read only by Form_Load, which rewrites its contents to the XML file and then deletes it.
        /// </summary>
        private string _FormStateSettingsFileLegacy;
        private System.ComponentModel.IContainer components;
        #endregion

        #region C1 Viewer Member
        private C1FlexViewer _Viewer;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of ReportPreviewForm class.
        /// </summary>
        /// <param name="reportFile">Path to the report file.</param>
        /// <param name="reportName">Name of the report in the report file.</param>
        /// <param name="reportData">Data set containing the report data.</param>
        /// <param name="filterData">Data set containing the report filter information.</param>
        public ReportPreviewForm(string reportFile, string reportName, DataSet reportData, DataSet filterData, params string[] subReportDataSources)
        {
            InitializeComponent();

            _ReportFile = reportFile;
            // Removes every "PB" anywhere in the name, so "CrashPB" becomes "Crash"; a null name
            // throws a NullReferenceException here.
            _ReportName = reportName.Replace("PB", string.Empty);
            _ReportDataSet = reportData;
            _FilterDataSet = filterData;
            _DataSources = subReportDataSources;
            // Both settings paths share the local app data folder and differ only in extension;
            // .xml is the current format.
            _FormStateSettingsFile = Path.Combine(CoreUtils.LocalAppDataPath, "Core." + nameof(ReportPreviewForm) + ".xml");
            _FormStateSettingsFileLegacy = Path.Combine(CoreUtils.LocalAppDataPath, "Core." + nameof(ReportPreviewForm) + ".dat");

            // A save failure is only traced, so closing the form always continues.
            FormClosing += (sender, args) =>
            {
                try
                {
                    PortableUtils.SaveSettingsToXmlFile(_FormState, _FormStateSettingsFile);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Saving Settings: " + ex.ToString(), nameof(ReportPreviewForm));
                }
            };
        }

        /// <summary>
        /// Initializes a new instance of ReportPreviewForm class.
        /// </summary>
        /// <param name="options">Options for generating the report.</param>
        /// <param name="reportFile">Path to the report file.</param>
        /// <param name="reportName">Name of the report in the report file.</param>
        /// <param name="reportData">Data set containing the report data.</param>
        /// <param name="filterData">Data set containing the report filter information.</param>
        public ReportPreviewForm(ReportEngineOptions options, string reportFile, string reportName, DataSet reportData, DataSet filterData, params string[] subReportDataSources)
            : this(reportFile, reportName, reportData, filterData, subReportDataSources)
        {
            // Runs after the chained constructor, so every other field is already set when the
            // options are stored.
            _Options = options;
        } 
        #endregion

        #region Events
        #region Form Events
        /// <summary>
        /// Loads previously persisted form settings
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                object state = null;

                // A legacy file takes precedence: if it exists, the XML file is not read, and any
                // converted state overwrites it.
                if (File.Exists(_FormStateSettingsFileLegacy))
                {
                    // old format
                    try
                    {
                        // A failed read leaves state null, but the legacy file is still deleted
                        // below, so unreadable old settings are dropped and defaults are used.
                        state = PortableUtils.LoadSavedSettings(_FormStateSettingsFileLegacy);
                    }
                    catch (Exception) { };

                    // save as new format
                    if (state != null)
                    {
                        PortableUtils.SaveSettingsToXmlFile(state, _FormStateSettingsFile);
                    }

                    // delete legacy file
                    try
                    {
                        File.Delete(_FormStateSettingsFileLegacy);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") deleting legacy settings file: " + ex.ToString(), "UserSettings");
                    }
                }
                else
                {
                    // new format
                    try
                    {
                        state = PortableUtils.LoadSavedXmlSettings(_FormStateSettingsFile, typeof(FormState));
                    }
                    catch (Exception) { };
                }

                if (state != null)
                {
                    // The as cast gives null for an object that is not a FormState, which then
                    // falls through to a fresh default below.
                    _FormState = state as FormState;
                }

                if (_FormState == null)
                {
                    // No usable saved state, so a new FormState is created for this form and
                    // persisted on close.
                    _FormState = new FormState(this);
                }
                else
                {
                    _FormState.BindTo(this);
                    _FormState.Apply(null); // fake so that a file isn't saved
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Loading settings: " + ex.ToString(), nameof(ReportPreviewForm));
            }

            // Shrink height if too big--shouldn't need this with normal form state but is a failsafe if not
            var workingHeight = Screen.GetWorkingArea(this).Height;

            // Example: a 1040-pixel working area and a 1100-pixel form give Convert.ToInt32(1040 *
            // 0.9) = 936.
            if (Height > workingHeight)
            {
                Height = Convert.ToInt32(workingHeight * 0.9);
            }
        }

        /// <summary>
        /// Sets up and loads the report.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is set before the potentially slow report load; the finally
                // block restores it even when setup throws.
                ToggleControls(false);
                SetupReportForViewer();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                ToggleControls(true);
            }
        }
        #endregion
        #endregion

        #region Private Methods
        /// <summary>
        /// Loads the report in the C1 viewer control, if a valid report file and data set combination exists.
        /// </summary>
        private void SetupReportForViewer()
        {
            C1FlexReport flexReport = new C1FlexReport();
            // Loads the named report definition from the file; a missing file or name throws, and
            // Form_Shown displays the exception.
            flexReport.Load(_ReportFile, _ReportName);

            // If this lookup yields null, both is checks below fail and the version text is
            // skipped.
            FieldBase field = flexReport.Fields.FindByName("RSVer");
            string fieldText = "Roadsoft Version " + CoreUtils.ReleaseVersionString;

            if (field is TextField)
            {
                (field as TextField).Text = fieldText;
            }
            else if (field is Field)
            {
                (field as Field).Text = fieldText;
            }

            // filter critera
            if (_FilterDataSet != null)
            {
                // Tables[0] must exist whenever the filter set is non-null; with zero rows the
                // FltCrit field keeps its designed visibility.
                if (_FilterDataSet.Tables[0].Rows.Count > 0) 
                {
                    // FltCrit must be a Field that carries a subreport; the filter rows become
                    // that subreport's recordset.
                    var flxrptCrit = (flexReport.Fields["FltCrit"] as Field).Subreport;
                    flxrptCrit.DataSource.Recordset = _FilterDataSet.Tables[0];
                    flexReport.Fields["FltCrit"].Visible = true;
                    (flxrptCrit.Fields["txtReportFilter"] as Field).Value = "Report Filter";
                    (flxrptCrit.Fields["txtFieldName"] as Field).Text = "Field Name";
                    (flxrptCrit.Fields["txtOperator"] as Field).Text = "Operator";
                    (flxrptCrit.Fields["txtValues"] as Field).Text = "Value";
                }

                // A second table holds the alternative (OR) filter group; it is shown only when
                // that table has rows.
                if (_FilterDataSet.Tables.Count > 1)
                {
                    if (_FilterDataSet.Tables[1].Rows.Count > 0) 
                    {
                        var flxrptCritor = (flexReport.Fields["FltCritOr"] as Field).Subreport;
                        flxrptCritor.DataSource.Recordset = _FilterDataSet.Tables[1];
                        flexReport.Fields["FltCritOr"].Visible = true;
                        (flxrptCritor.Fields["txtReportFilter"] as Field).Value = "--- Or ---";
                        (flxrptCritor.Fields["txtFieldName"] as Field).Text = "Field Name";
                        (flxrptCritor.Fields["txtOperator"] as Field).Text = "Operator";
                        (flxrptCritor.Fields["txtValues"] as Field).Text = "Value";
                    }
                }
            }

            //Main report
            flexReport.DataSource.Recordset = _ReportDataSet.Tables[0];

            //Sub reports
            if (_DataSources != null && _DataSources.Length > 1)
            {
                // Names pair with the table at the same index: for {"a","Sub1","Sub2"}, Tables[1]
                // goes to Sub1 and Tables[2] to Sub2. A length of 1 or less means there are no
                // subreports.
                for (int i = 1; i < _DataSources.Length; i++)
                {
                    string subReportName = _DataSources[i];

                    // A top-level field with that name is used first; otherwise every top-level
                    // subreport is searched one level deep, and each match receives the table.
                    if (flexReport.Fields.Contains(subReportName))
                    {
                        field = flexReport.Fields[subReportName];
                        // Both SubreportField and a plain Field with a Subreport are accepted for
                        // a top-level match.
                        if (field is SubreportField)
                            (field as SubreportField).Subreport.DataSource.Recordset = _ReportDataSet.Tables[i];
                        else
                            (field as Field).Subreport.DataSource.Recordset = _ReportDataSet.Tables[i];
                    }
                    else
                    {
                        foreach (FieldBase f in flexReport.Fields)
                        {
                            if (f is SubreportField)
                            {
                                SubreportField sub = (SubreportField)f;
                                // Only direct children of a top-level subreport are checked; a
                                // name found nowhere is ignored and its table goes unused.
                                if (sub.Subreport.Fields.Contains(subReportName))
                                {
                                    (sub.Subreport.Fields[subReportName] as SubreportField).Subreport.DataSource.Recordset = _ReportDataSet.Tables[i];
                                }
                            }
                        }
                    }
                }
            }

            // Misc Parameters
            if (_Options != null)
            {
                // Each option field is optional in the report layout; a field the layout lacks is
                // skipped.
                if (flexReport.Fields.Contains("ReportCode"))
                {
                    (flexReport.Fields["ReportCode"] as Field).Text = _Options.ReportID;
                }
                if (flexReport.Fields.Contains("Heading"))
                {
                    (flexReport.Fields["Heading"] as Field).Text = _Options.Header;
                }
                if (flexReport.Fields.Contains("SubHeading"))
                {
                    (flexReport.Fields["SubHeading"] as Field).Text = _Options.Subheader;
                }
                if (flexReport.Fields.Contains("Footer"))
                {
                    (flexReport.Fields["Footer"] as Field).Text = _Options.Footer;
                }
            }
            
            // Assigning the loaded report as DocumentSource makes the viewer generate and display
            // it.
            _Viewer.DocumentSource = flexReport;
            ToggleControls(true);
        }

        /// <summary>
        /// Enables / Disables controls.
        /// </summary>
        /// <param name="enabled">If set to true, enable.</param>
        private void ToggleControls(bool enabled)
        {
            // Cursor changes are skipped once the form is disposing or disposed.
            if (Disposing || IsDisposed)
                return;

            Cursor = enabled ? Cursors.Default : Cursors.WaitCursor;

            _IsBizzy = !enabled;
        }
        #endregion

        #region Designer

        #region Protected
        /// <summary>
        /// Clean up any resources being used. 
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components container is disposed only during managed disposal; the base
            // class handles the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._Viewer = new C1.Win.FlexViewer.C1FlexViewer();
            ((System.ComponentModel.ISupportInitialize)(this._Viewer)).BeginInit();
            this.SuspendLayout();
            // 
            // _Viewer
            // 
            this._Viewer.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this._Viewer.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this._Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Viewer.Location = new System.Drawing.Point(0, 0);
            this._Viewer.Name = "_Viewer";
            this._Viewer.Size = new System.Drawing.Size(864, 672);
            this._Viewer.TabIndex = 2;
            // 
            // ReportPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 672);
            this.Controls.Add(this._Viewer);
            this.Icon = Resources.preview_icon;
            this.MinimizeBox = false;
            this.Name = "ReportPreviewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report Preview";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.Form_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._Viewer)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

    }
}
