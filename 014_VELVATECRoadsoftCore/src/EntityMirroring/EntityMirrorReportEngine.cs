/*
 * Builds FlexReport reports for one mirrored shape entity type from a dictionary of report
 * assemblers keyed by ReportInfo. A report's data is produced first, either by the assembler whose
 * ID matches (GenerateReportDataSet) or by the print-screen report for a single record id, and is
 * stored in ReportDataSet. BuildReport must run after that, because SetupC1FlexReport lets the
 * assembler lay out the report, fills the standard header and footer fields, binds filter-criteria
 * and image fields, and then binds every subreport and the main report to tables of ReportDataSet.
 * SetupReportOptions and the hyperlink handler let the user pick report options and edit the
 * detail-field layout; that layout is saved in the form settings' custom settings and signalled
 * through SettingsChanged.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;
using DALRINOR.Entity.Storage.TSQL;
using C1.Win.FlexReport;
using System;
using System.Collections.Generic;
using C1.Report;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.ComponentModel.DataAnnotations;
using VELVATEC.Roadsoft.Core.Filter;
using System.Drawing;
using System.Diagnostics;
using VELVATEC.Roadsoft.Core.Reports;
using ReportInfo = VELVATEC.Roadsoft.Core.Reports.ReportInfo;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.PCL;
using DALRINOR.WinForms.Controls;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Entity.View.WinForms;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Report lookups in this class match a ReportInfo.ID against the assemblers in the dictionary;
    /// First throws InvalidOperationException when no assembler has the requested ID.
    /// </summary>
    internal class EntityMirrorReportEngine<T> : ReportEngine where T : class, IMirrorableShapeEntity, new()
    {
        private readonly RoadsoftShapeDBSet<T> _DBSet;
        private readonly EntityMirrorReportFormSettings _ReportFormSettings;
        private readonly Dictionary<ReportInfo, ReportAssembler> _ReportDictionary;

        /// <summary>
        /// Always false here; the layout comes from the assembler's BuildReport call in
        /// SetupC1FlexReport.
        /// </summary>
        public override bool HasReportFile
        {
            get
            {
                return false;
            }
        }

        public PrintScreenReport<T> PrintScreenReport { get; }

        public Dictionary<ReportInfo, ReportAssembler> ReportDictionary
        {
            get
            {
                return _ReportDictionary;
            }
        }

        /// <summary>
        /// The reports dictionary is stored as passed in, so the caller and this engine share the
        /// same instance; allReports goes only to the base engine.
        /// </summary>
        public EntityMirrorReportEngine(RoadsoftShapeDBSet<T> dbSet, RoadsoftLayerType rsLayertype, EntityMirrorReportFormSettings reportFormSettings, Dictionary<ReportInfo, ReportAssembler> reports, List<ReportInfo> allReports, PrintScreenReport<T> printScreenReport) : base(rsLayertype, reportFormSettings, allReports)
        {
            _DBSet = dbSet;
            _ReportFormSettings = reportFormSettings;
            _ReportDictionary = reports;
            PrintScreenReport = printScreenReport;
        }

        /// <summary>
        /// ReportDataSet is cleared first, so a generation that throws leaves null rather than an
        /// earlier report's data. The connection string comes from the global user info cast to
        /// SqlServerConnectionInfo, and the connection is disposed when the method returns.
        /// </summary>
        public bool GeneratePrintScreenReportData(int id)
        {
            ReportDataSet = null;

            using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();
                return GeneratePrintScreenReportDataSet(conn, id);
            }
        }

        /// <summary>
        /// Report errors are written to the trace output; layout and data binding are then done
        /// with the engine's Options.
        /// </summary>
        public override void BuildReport(C1FlexReport flexReport, FilterBuilder filterBuilder, Graphics graphics)
        {
            flexReport.ReportError += this.SubReport_ReportError;

            SetupC1FlexReport(flexReport, Options, filterBuilder, graphics);
        }

        private void SubReport_ReportError(object sender, ReportErrorEventArgs e)
        {
            Trace.WriteLine(e.Exception.Message);
        }

        private void SetupC1FlexReport(C1FlexReport flexReport, ReportEngineOptions options, FilterBuilder filterBuilder, Graphics graphics)
        {
            // Options.OverrideReportID selects which assembler builds this report.
            var reportAssembler = _ReportDictionary.Values.First(re => re.ReportInfo.ID == options.OverrideReportID);
            // A sub-entity report whose work order status is not Inventoried always gets a cover
            // sheet, which also makes the header section visible below.
            if (reportAssembler is ISubEntityReport subEntityReport && subEntityReport.WorkOrderStatus != WorkOrderStatuses.Inventoried)
            {
                options.IncludeCoverSheet = true;
            }
            // The assembler lays out the report with the default report settings, not the
            // ReportSettings held in the form settings.
            reportAssembler.BuildReport(flexReport, ReportSettings.DefaultSettings, options, this, graphics, options.ShowGroups);

            // The header shows for a cover sheet, for active filter criteria, or for a sub-entity
            // report with a non-Inventoried status.
            flexReport.Sections[SectionTypeEnum.Header].Visible = options.IncludeCoverSheet || (filterBuilder != null && filterBuilder.HasCriteria) || (reportAssembler is ISubEntityReport isSub && isSub.WorkOrderStatus != WorkOrderStatuses.Inventoried);

            // Adds a line reading "(N Work Orders)" under SubHeading1, where N is the Display name
            // of the status enum member. If the member has no DisplayAttribute, the null name
            // concatenates as empty and the line reads "( Work Orders)".
            if (reportAssembler is ISubEntityReport isSubEntityReport && isSubEntityReport.WorkOrderStatus != WorkOrderStatuses.Inventoried)
            {
                var heading1Field = (Field)flexReport.Fields["Heading1"];
                var subheader1Field = (Field)flexReport.Fields["SubHeading1"];

                // Both heading fields may grow in height to fit their text.
                heading1Field.AutoHeight = AutoSizeBehavior.Grow;
                subheader1Field.AutoHeight = AutoSizeBehavior.Grow;

                var wosField = new Field
                {
                    Align = subheader1Field.Align,
                    BackColor = subheader1Field.BackColor,
                    Font = subheader1Field.Font,
                    Height = subheader1Field.Height,
                    Left = subheader1Field.Left,
                    Name = "WorkOrderStatus",
                    Text = "(" + isSubEntityReport.WorkOrderStatus.GetType().GetMember(isSubEntityReport.WorkOrderStatus.ToString()).FirstOrDefault().GetCustomAttribute<DisplayAttribute>()?.GetName() + " Work Orders)",
                    Top = subheader1Field.Bottom,
                    Width = subheader1Field.Width
                };

                flexReport.Sections[SectionTypeEnum.Header].Fields.Add(wosField);
                // The header section is made taller by the new line's height. Every other header
                // field is moved down by the same amount so it does not overlap the new line,
                // while the two headings keep their places.
                flexReport.Sections[SectionTypeEnum.Header].Height += wosField.Height;

                foreach (var field in flexReport.Sections[SectionTypeEnum.Header].Fields)
                {
                    if (field != heading1Field && field != subheader1Field && field != wosField)
                    {
                        field.Top += wosField.Height;
                    }
                }
            }

            //Now go through standard fields and populate from options that way.

            ((Field)flexReport.Fields["RSVer"]).Text = "Roadsoft Version " + CoreUtils.ReleaseVersionString;

            // The optional fields below are filled only when the layout contains them.
            if (flexReport.Fields.Contains("txtJurisdiction"))
            {
                ((Field)flexReport.Fields["txtJurisdiction"]).Text = CoreDBUtils.CurrentFWVersionInfo.JurisdictionName;
            }

            if (flexReport.Fields.Contains("ReportCode"))
            {
                ((Field)flexReport.Fields["ReportCode"]).Text = "Run by " + CoreUtils.GlobalUserInfo.UserName;
            }

            if (flexReport.Fields.Contains("Heading"))
            {
                ((Field)flexReport.Fields["Heading"]).Text = options.Header;
            }

            if (flexReport.Fields.Contains("SubHeading"))
            {
                ((Field)flexReport.Fields["SubHeading"]).Text = options.Subheader;
            }

            if (flexReport.Fields.Contains("Footer"))
            {
                ((Field)flexReport.Fields["Footer"]).Text = options.Footer;
            }

            if (flexReport.Fields.Contains("MDOTdisclaimer"))
            {
                // Both branches blank the disclaimer; only JALLETEC jurisdictions also put the JALLETEC
                // header line above the heading, and that needs a Heading field.
                if (CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.JALLETEC)
                {
                    ((Field)flexReport.Fields["MDOTdisclaimer"]).Text = "";
                    ((Field)flexReport.Fields["Heading"]).Text = options.MDOTheader + "\n" + ((Field)flexReport.Fields["Heading"]).Text;
                }
                else
                {
                    ((Field)flexReport.Fields["MDOTdisclaimer"]).Text = "";
                }
            }

            // Up to four placeholders, FltCrit1 to FltCrit4, show filter criteria, and table i-1
            // of the criteria data feeds FltCrit i. For example, with two criteria tables FltCrit1
            // and FltCrit2 are bound and shown while FltCrit3 and FltCrit4 are hidden. A
            // placeholder that is neither a Field nor a SubreportField throws
            // NotSupportedException.
            if (options.AllowsFilter && filterBuilder != null && filterBuilder.HasCriteria)
            {
                // The criteria DataSet is disposed when this block ends.
                using (DataSet export = filterBuilder.CriteriaDataForReports)
                {
                    for (int i = 1; i < 5; i++)
                    {
                        if (export.Tables.Count >= i)
                        {
                            var sf1 = flexReport.Fields["FltCrit" + i.ToString()];
                            if (sf1 is Field field)
                            {
                                field.Subreport.DataSource.Recordset = export.Tables[i - 1];
                            }
                            else if (sf1 is SubreportField subreportField)
                            {
                                subreportField.Subreport.DataSource.Recordset = export.Tables[i - 1];
                            }
                            else
                            {
                                throw new NotSupportedException();
                            }

                            flexReport.Fields["FltCrit" + i.ToString()].Visible = true;
                        }
                        else
                        {
                            flexReport.Fields["FltCrit" + i.ToString()].Visible = false;
                        }
                    }
                }
            }
            else
            {
                // Without usable filter criteria, every FltCrit placeholder present in the layout
                // is hidden.
                for (int i = 1; i < 5; i++)
                {
                    if (flexReport.Fields.Contains("FltCrit" + i.ToString()))
                    {
                        flexReport.Fields["FltCrit" + i.ToString()].Visible = false;
                    }
                }
            }

            // Each image is placed only in the field of the same name, and only when that field is
            // an ImageField.
            foreach (var kvp in options.Images)
            {
                if (flexReport.Fields.Contains(kvp.Key) && flexReport.Fields[kvp.Key] is ImageField imgField)
                {
                    imgField.Picture = kvp.Value;
                }
            }

            //Now set recordset of all subreport placeholders

            foreach (FieldBase field in flexReport.Fields)
            {
                // A subreport field is bound to the ReportDataSet table whose name equals the
                // field's name and is hidden when that table has no rows. Fields with no matching
                // table are left as they are. A plain Field carrying a subreport also has its
                // RecordSource set to the field name.
                if (field is SubreportField)
                {
                    var subReportField = (SubreportField)field;
                    if (subReportField.Subreport != null && ReportDataSet.Tables.Contains(field.Name))
                    {
                        subReportField.Subreport.DataSource.Recordset = ReportDataSet.Tables[field.Name];
                        if (ReportDataSet.Tables[field.Name].Rows.Count == 0)
                        {
                            // if we don't have data, this field shouldn't be visible
                            field.Visible = false;
                        }
                    }
                }
                else if (field is Field && ((Field)field).Subreport != null)
                {
                    var f = (Field)field;
                    if (f.Subreport != null && ReportDataSet.Tables.Contains(field.Name))
                    {
                        f.Subreport.DataSource.Recordset = ReportDataSet.Tables[field.Name];
                        f.Subreport.DataSource.RecordSource = field.Name;
                        if (ReportDataSet.Tables[field.Name].Rows.Count == 0)
                        {
                            // if we don't have data, this field shouldn't be visible
                            field.Visible = false;
                        }
                    }
                }
            }

            // The main report uses the first table, so ReportDataSet must already hold at least
            // one table when BuildReport runs.
            flexReport.DataSource.Recordset = ReportDataSet.Tables[0];
            flexReport.DataSource.RecordSource = ReportDataSet.Tables[0].TableName;
        }

        /// <summary>
        /// Fetches the data for the single record with this id; the result counts as success only
        /// when the first table has a row.
        /// </summary>
        protected bool GeneratePrintScreenReportDataSet(SqlConnection connection, int id)
        {
            ReportDataSet = PrintScreenReport.GeneratePrintScreenReportDataSet(connection, id);
            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Rows in tables after the first do not count; an empty first table returns false.
        /// </summary>
        protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
        {
            var kvp = _ReportDictionary.Values.First(re => re.ReportInfo.ID == reportID);
            ReportDataSet = kvp.GenerateReportDataSet(connection, isFiltered);
            return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Looks up the report by ID and then appends the assembler's property instances to the
        /// grid under rootEnum, but only when it has any.
        /// </summary>
        public override void SetupReportOptions(ReportInfo reportInfo, VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, PropertyEnumerator rootEnum)
        {
            var kvp = _ReportDictionary.First(ri => ri.Key.ID == reportInfo.ID);

            _ReportDictionary.TryGetValue(kvp.Key, out var assembler);

            if (assembler.ReportProperties.Any())
            {
                if (assembler is SubEntityReport<T> subEntityReport)
                {
                    subEntityReport.WorkOrderStatus = WorkOrderStatuses.Inventoried; //Trick the AOI property into showing so we can select work orders.
                }

                propertyGrid.AppendPropertyInstances(rootEnum, assembler.ReportProperties);
            }
        }

        /// <summary>
        /// The propertyTag is the report's ID, and the lookup throws when no report has it. The
        /// saved detail-field layout is read from the custom settings; if there is none, it is
        /// built from the assembler's ReportDetailFields and saved right away.
        /// </summary>
        public override void PropertyGrid_HyperLinkPropertyClicked(VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, string propertyTag)
        {
            Trace.WriteLine("Now we show the report configuration options for this report.");

            var kvp = _ReportDictionary.First(kvp => kvp.Key.ID == propertyTag);
            var ra = kvp.Value;
            var ri = kvp.Key;

            string str = _ReportFormSettings.GetCustomSetting(propertyTag, "");

            if (str.IsNullOrEmpty())
            {
                str = Remodelable.ToSettingString(ra.ReportDetailFields.Select<ReportDetailField, IRemodelable>(rdf => rdf));
                _ReportFormSettings.SetCustomSetting(ri.ID, str);
            }

            List<IRemodelable> list = Remodelable.ParseSettingsString(str).ToList();
            int index = 0;
            // Renumbers the fields in their current order so indexes run from 0 with no gaps;
            // indexes 3, 7 and 9 become 0, 1 and 2.
            foreach (IRemodelable ir in list.OrderBy(ir => ir.Index))
            {
                ir.Index = index;
                index++;
            }
            RemodelForm remodelForm = new RemodelForm(list);
            remodelForm.Name = ri.Name + " Configuration";
            remodelForm.Text = ri.Name + " Configuration";
            Utilities.SetFontForAllControls(remodelForm);
            // Only DialogResult.Yes saves the list, as left by the form, and raises
            // SettingsChanged; any other result discards the edits.
            if (remodelForm.ShowDialog() == DialogResult.Yes)
            {
                _ReportFormSettings.SetCustomSetting(propertyTag, Remodelable.ToSettingString(list));
                OnSettingsChanged();
            }
        }

        /// <summary>
        /// Raised after a report's detail-field configuration has been saved.
        /// </summary>
        public event EventHandler SettingsChanged;

        protected virtual void OnSettingsChanged()
        {
            SettingsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
