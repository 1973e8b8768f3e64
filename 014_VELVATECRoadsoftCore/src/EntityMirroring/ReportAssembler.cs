/*
 * Builds C1 FlexReport layouts for entity-mirroring reports, with derived classes supplying the
 * query, the field lists, the data set and the key used to join a sub-report to its parent.
 * BuildReport clears the report and applies the page layout. It then adds an optional cover sheet
 * with four filter subreports and a page footer. Last, it calls ConfigureReportDetails, which lays
 * out column labels, detail values, memo blocks, nested subreports and group bands. Nested
 * subreports come from other assemblers held in SubReports, which configure their own sections the
 * same way, recursively. Positions are worked out in a measuring unit and turned into twips by
 * ToTwips (×14), and ReportInfo must be set before building because its name, ID and title are
 * read throughout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using C1.Report;
using C1.Win.FlexReport;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Reports;
using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;
using VELVATEC.Roadsoft.Core.Reports;
using ReportInfo = VELVATEC.Roadsoft.Core.Reports.ReportInfo;
using Border = C1.Win.BeldaTor.Util.Border;
using DashStyle = C1.Win.BeldaTor.Util.DashStyle;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Derived classes provide the data and field definitions, and this base turns them into report
    /// sections. An instance can own child assemblers, each rendered as a nested subreport filtered
    /// by the parent row's foreign ID.
    /// </summary>
    internal abstract class ReportAssembler
    {
        private readonly EntityMirrorModuleSettings _ModuleSettings;
        private readonly IRoadsoftShapeDBSet _ShapeDBSet;
        /// <summary>
        /// Read by ConfigureReportDetails for the stored per-report field setting string. It is
        /// also passed to child assemblers as the settings object they write a fresh setting string
        /// into.
        /// </summary>
        private readonly EntityMirrorReportFormSettings _ReportFormSettings;
        /// <summary>
        /// Check box property that defaults to true and is exposed through ShowMemos and
        /// ReportProperties. Memo blocks render only when it and the memo flag passed to
        /// ConfigureReportDetails are both true.
        /// </summary>
        private readonly ObjectPropertyInstance _ShowMemos;

        /// <summary>
        /// Chosen once in the constructor from the shape layer's linear reference type.
        /// CorrectPRNameForNonPRs reads its entity type to find the database column that holds the
        /// corridor ID.
        /// </summary>
        private IDBSet _LinearReferenceDBSet;
        public abstract string Query { get; }

        /// <summary>
        /// The constructor replaces this initial list with one holding only the memo check box, so
        /// derived classes start from that single entry.
        /// </summary>
        public List<PropertyInstanceBase> ReportProperties { get; protected set; } =
            new List<PropertyInstanceBase>();

        public bool ShowInReportEngine { get; protected set; } = true;

        /// <summary>
        /// The linear reference set is chosen first, so an unknown LinearReferenceType throws
        /// ArgumentOutOfRangeException before any field is assigned. The settings'
        /// ReportFormSettings must be an EntityMirrorReportFormSettings, or the cast below throws
        /// InvalidCastException.
        /// </summary>
        protected ReportAssembler(EntityMirrorModuleSettings reportFormSettings, IRoadsoftShapeDBSet shapeDBSet)
        {
            switch (shapeDBSet.ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.Point:
                    {
                        _LinearReferenceDBSet = SharedDAL.OM.Network.PointReference;
                        break;
                    }

                // LineSolitary uses the same point reference set as Point. Only LineLink and
                // Polygon get sets of their own.
                case LinearReferenceType.LineSolitary:
                    {
                        _LinearReferenceDBSet = SharedDAL.OM.Network.PointReference;
                        break;
                    }
                case LinearReferenceType.LineLink:
                    {
                        _LinearReferenceDBSet = SharedDAL.OM.Network.LineSingleLinkReference;
                        break;
                    }
                case LinearReferenceType.Polygon:
                    {
                        _LinearReferenceDBSet = SharedDAL.OM.Network.PolygonReference;
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }

            _ReportFormSettings = (EntityMirrorReportFormSettings)reportFormSettings.ReportFormSettings;
            _ModuleSettings = reportFormSettings;
            _ShapeDBSet = shapeDBSet;
            // Starts checked, so memo fields print unless the user clears the box.
            _ShowMemos = new ObjectPropertyInstance("Show Memo(s):", "Display long fields like memos on report?",
                ViewType.CheckBox, 0, null, 3) { Value = true };
            // Overwrites the list made by the property initializer, so later additions go onto
            // this list.
            ReportProperties = new List<PropertyInstanceBase> { _ShowMemos };
        }

        public string AssetName { get; set; }
        /// <summary>
        /// Derived classes can set this to false to suppress the cover sheet even when the engine
        /// options ask for one. BuildReport requires both to be true.
        /// </summary>
        protected bool HasReportHeader { get; set; } = true;
        /// <summary>
        /// Must be assigned before BuildReport. Name becomes the report name, Title heads the cover
        /// sheet, and ID keys the stored field settings, including for each child assembler.
        /// </summary>
        public ReportInfo ReportInfo { get; protected set; }
        
        /// <summary>
        /// Combined with " Management Analysis" to form the module line on the cover sheet.
        /// </summary>
        protected abstract string ModuleName { get; }
        
        /// <summary>
        /// Query to select the field(s) used when linking/joining this report to
        /// a main report.
        /// </summary>
        public abstract SubReportQueryKey SubReportQueryKey { get; }

        /// <summary>
        /// Enumerated many times in ConfigureReportDetails: stored settings are applied to the
        /// objects of one enumeration, and a later enumeration feeds the width calculator. AppendTo
        /// links are also matched by reference. The sequence must therefore yield the same field
        /// objects on every enumeration, or the applied settings and append links are lost.
        /// </summary>
        public abstract IEnumerable<ReportDetailField> ReportDetailFields { get; }

        /// <summary>
        /// BuildReport checks whether any entry is marked ReportPart.ReportFooter, and if so builds
        /// the report footer from the first entry of this sequence.
        /// </summary>
        public abstract IEnumerable<ReportField> ReportFields { get; }

        /// <summary>
        /// Shown in the bold subheading row of the cover sheet.
        /// </summary>
        public string SubTitle { get; set; }

        protected internal string FieldViewSettings { get; set; }

        protected internal Type TargetType { get; set; }

        /// <summary>
        /// Filled through AddSubReport. ConfigureReportDetails turns each entry into a nested
        /// SubreportField whose layout comes from the child's own ConfigureReportDetails, so
        /// children can nest children of their own.
        /// </summary>
        protected internal Dictionary<IRelationshipResolver, ReportAssembler> SubReports { get; set; } =
            new Dictionary<IRelationshipResolver, ReportAssembler>();

        /// <summary>
        /// The getter unboxes the property's Value, so any value that is not a bool makes it throw
        /// InvalidCastException.
        /// </summary>
        protected bool ShowMemos
        {
            get => (bool)_ShowMemos.Value;
            set => _ShowMemos.Value = value;
        }

        /// <summary>
        /// Queries database and returns dataset to be used in report engine
        /// </summary>
        /// <param name="connection">A sql connection to use in executing the query</param>
        /// <returns>A dataset to be passed to ReportEngine</returns>
        public abstract DataSet GenerateReportDataSet(SqlConnection connection, bool isFiltered);

        #region Report Formatting

        /// <summary>
        /// Inverse of ToTwips that divides by 14: 1400 twips gives 100, and 70 gives 5.
        /// </summary>
        public static double ToNotTwips(double twips)
        {
            var pixall = twips * 100 / 1400;
            return pixall;
        }

        /// <summary>
        /// Multiplies by 14 (value / 100 * 1400) and narrows to float: 5 gives 70, 10 gives 140,
        /// and a measured height of 20 gives 280. Every measured string size and every calculator
        /// width passes through here before it is set on a field.
        /// </summary>
        public static float ToTwips(double value)
        {
            return (float)(value / 100 * 1400);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same resolver is added twice. The
        /// resolver's ForeignInitializer.TableKey later names the subreport field built for this
        /// child.
        /// </summary>
        public void AddSubReport(IRelationshipResolver subForeign, ReportAssembler rep)
        {
            SubReports.Add(subForeign, rep);
        }

        /// <summary>
        /// Generates a c1 flexrep object that will be used as a subreport for the filter field.
        /// This is the only subreport added to the report that is technical/configurational,
        /// rather than a string of user data that will be located per entity by a subreport filter.
        /// Because of this, the structure gets to change from the normal report layout we use. 
        /// </summary>
        private C1.Win.FlexReport.C1FlexReport BuildFilterSubFlexReport(bool isFirst = false)
        {
            // A separate report object, used only as the Subreport of a cover sheet filter block.
            // Its fields sit at fixed twip positions and are not measured.
            var filterSubreport = new C1.Win.FlexReport.C1FlexReport();
            filterSubreport.Font.Name = "Segoe UI";
            filterSubreport.Font.Size = 9f;

            Section filterSubReportHeader = filterSubreport.Sections[SectionTypeEnum.Header];
            filterSubReportHeader.Visible = true;
            // The header height of 1020 fits the title row at the top, the column labels at 480
            // and the rule at 720.
            filterSubReportHeader.Height = 1020;
            var headerFieldFont = new Font(new FontFamily("Segoe UI"), 8.25f, FontStyle.Bold);
            // The first block gets a "Report Filter" title. Every later block gets the "--- Or
            // ---" separator text in its place, which is narrower and shorter.
            if (isFirst)
            {
                Field headerFilter = new Field { Text = "Report Filter" };
                headerFilter.Name = "txtReprotFilter";
                headerFilter.Left = ToTwips(0);
                headerFilter.Top = ToTwips(0);
                headerFilter.Width = 9915;
                headerFilter.Height = 360;
                headerFilter.Align = FieldAlignEnum.CenterBottom;
                headerFilter.Font.Name = headerFieldFont.Name;
                headerFilter.Font.Size = headerFieldFont.Size;
                headerFilter.Font.Bold = headerFieldFont.Bold;
                headerFilter.Font.Italic = headerFieldFont.Italic;
                headerFilter = (Field)filterSubReportHeader.Fields.Add(headerFilter);
            }
            else
            {
                Field headerFilter = new Field { Text = "--- Or ---" };
                headerFilter.Name = "txtOr";
                headerFilter.Left = 165;
                headerFilter.Top = ToTwips(0);
                headerFilter.Width = 9960;
                headerFilter.Height = 195;
                headerFilter.Align = FieldAlignEnum.CenterBottom;
                headerFilter.Font.Name = headerFieldFont.Name;
                headerFilter.Font.Size = headerFieldFont.Size;
                headerFilter.Font.Bold = headerFieldFont.Bold;
                headerFilter.Font.Italic = headerFieldFont.Italic;
                headerFilter = (Field)filterSubReportHeader.Fields.Add(headerFilter);
            }

            // Label lefts of 180, 3276 and 4284 line up with the detail fields below at 180, 3276
            // and 4314, so each label heads its column.
            Field fieldName = new Field { Text = "Field Name" };
            fieldName.Name = "txtFieldName";
            fieldName.Left = 180;
            fieldName.Top = 480;
            fieldName.Width = 2985;
            fieldName.Height = 240;
            fieldName.Font.Name = headerFieldFont.Name;
            fieldName.Font.Size = headerFieldFont.Size;
            fieldName.Font.Bold = headerFieldFont.Bold;
            fieldName.Font.Italic = headerFieldFont.Italic;
            Field fieldOperator = new Field { Text = "Operator" };
            fieldOperator.Name = "txtOperator";
            fieldOperator.Left = 3276;
            fieldOperator.Top = 480;
            fieldOperator.Width = 930;
            fieldOperator.Height = 240;
            fieldOperator.Align = FieldAlignEnum.CenterTop;
            fieldOperator.Font.Name = headerFieldFont.Name;
            fieldOperator.Font.Size = headerFieldFont.Size;
            fieldOperator.Font.Bold = headerFieldFont.Bold;
            fieldOperator.Font.Italic = headerFieldFont.Italic;
            Field fieldValue = new Field { Text = "Value(s)" };
            fieldValue.Name = "txtValues";
            fieldValue.Left = 4284;
            fieldValue.Top = 480;
            fieldValue.Width = 1310;
            fieldValue.Height = 240;
            fieldValue.Align = FieldAlignEnum.LeftTop;
            fieldValue.Font.Name = headerFieldFont.Name;
            fieldValue.Font.Size = headerFieldFont.Size;
            fieldValue.Font.Bold = headerFieldFont.Bold;
            fieldValue.Font.Italic = headerFieldFont.Italic;
            // Empty text and zero height mean only the 40-wide solid border draws, giving a rule
            // under the labels from 180 to 9915.
            Field line = new Field();
            line.Name = "Line74";
            line.Text = "";
            line.Left = 180;
            line.Top = 720;
            line.Width = 9735;
            line.Height = ToTwips(0);
            line.Border = new Border(40, Color.Black, DashStyle.Solid);

            fieldName = (Field)filterSubReportHeader.Fields.Add(fieldName);
            fieldOperator = (Field)filterSubReportHeader.Fields.Add(fieldOperator);
            fieldValue = (Field)filterSubReportHeader.Fields.Add(fieldValue);
            line = (Field)filterSubReportHeader.Fields.Add(line);

            Section filterSubReportFields = filterSubreport.Sections[SectionTypeEnum.Detail];
            filterSubReportFields.Visible = true;
            filterSubReportFields.Height = 315;

            // All three detail fields are Calculated, so their Text is evaluated for each row as
            // an expression against the filter subreport's data. The names "0" and "1" are kept
            // exactly as written.
            Field strDescription = new Field { Text = "FldName" };
            strDescription.Name = "strDescription";
            strDescription.Left = 180;
            strDescription.Top = ToTwips(0);
            strDescription.Width = 2985;
            strDescription.Height = 240;
            strDescription.Calculated = true;
            strDescription.Align = FieldAlignEnum.LeftTop;
            Field strValue1 = new Field { Text = "FldOp" };
            strValue1.Name = "0";
            strValue1.Left = 3276;
            strValue1.Top = ToTwips(0);
            strValue1.Width = 930;
            strValue1.Height = 240;
            strValue1.Calculated = true;
            strValue1.Align = FieldAlignEnum.CenterTop;
            Field strValue = new Field { Text = "FldVals" };
            strValue.Name = "1";
            strValue.Left = 4314;
            strValue.Top = ToTwips(0);
            strValue.Width = 5595;
            strValue.Height = 240;
            strValue.Calculated = true;
            strValue.Align = FieldAlignEnum.LeftTop;

            strDescription = (Field)filterSubReportFields.Fields.Add(strDescription);
            strValue1 = (Field)filterSubReportFields.Fields.Add(strValue1);
            strValue = (Field)filterSubReportFields.Fields.Add(strValue);
            return filterSubreport;
        }

        public void BuildReport(C1.Win.FlexReport.C1FlexReport report, ReportSettings reportSettings, ReportEngineOptions options, ReportEngine engine, Graphics graphics, bool showGroups = true)
        {
            // Starts from an empty report, so reusing one report object for another build does not
            // stack new fields onto old ones.
            report.Clear();
            report.Font.Name = reportSettings.FontName;
            report.Font.Size = reportSettings.FontSize;
            report.ReportName = ReportInfo.Name;
            // The layout must be applied before the cover sheet, the footer and the details,
            // because all of them read report.Layout.Width to size their fields.
            FormatLayout(report, reportSettings.Layout);
            if (HasReportHeader && options.IncludeCoverSheet)
            {
                FormatReportHeader(report, reportSettings);
            }

            // The page footer is added on every build, whether or not the cover sheet is.
            FormatPageFooter(report, reportSettings);

            Section pageHeader = report.Sections[SectionTypeEnum.PageHeader];
            Section pageDetail = report.Sections[SectionTypeEnum.Detail];
            GroupCollection groups = report.Groups;
            // The main report passes showPageHeader true and a left start of 0. The options'
            // ShowMemos is ANDed with this instance's ShowMemos inside the method.
            ConfigureReportDetails(report.Layout, pageHeader, pageDetail, groups, graphics, _ReportFormSettings,
                ReportInfo.ID, reportSettings, engine, showGroups, options.ShowMemos, true, 0);

            if (ReportFields.Any(rf => rf.ReportPart == ReportPart.ReportFooter))
            {
                // Label and value sizes are measured in the page header field's font, size and
                // boldness, so the footer row matches the heading style.
                ReportDetailField firstField = ReportFields.First();
                var fontStyle = reportSettings.PageHeaderField.Bold ? FontStyle.Bold : FontStyle.Regular;
                SizeF labelSize = graphics.MeasureString(firstField.FieldName,
                    new Font(new FontFamily(reportSettings.FontName), reportSettings.PageHeaderField.Size, fontStyle));
                SizeF valueSize = graphics.MeasureString(firstField.LongestValue,
                    new Font(new FontFamily(reportSettings.FontName), reportSettings.PageHeaderField.Size, fontStyle));
                double footerHeight = 0;

                Section reportFooter = report.Sections[SectionTypeEnum.Footer];
                reportFooter.Visible = true;
                reportFooter.BackColor = Color.White;

                // A zero-height field with a 20-wide border draws a rule across the full layout
                // width, 35 below the top of the footer.
                Field footerLine = new Field();
                footerLine.Name = "groupTwoFooterLineSolidOne";
                footerLine.Text = "";
                footerLine.Left = 0;
                footerLine.Top = 35;
                footerLine.Width = report.Layout.Width;
                footerLine.Height = 0;
                footerLine.Border = new Border(20, Color.Black, DashStyle.Solid);
                reportFooter.Fields.Add(footerLine);
                // 55 twips cover the 35-twip rule offset plus its 20-twip border. The measured
                // label and value height is then added to this after conversion to twips.
                footerHeight += 55;

                // The label sits at the left and is sized to its measured width. The value starts
                // exactly at that width. Both use the taller of the two measured heights, so they
                // share one baseline.
                TextField footerLabel = new TextField();
                footerLabel.Name = "lbl";
                footerLabel.Text = firstField.FieldColumnName;
                footerLabel.Left = 0;
                footerLabel.Top = 0;
                footerLabel.Width = ToTwips(labelSize.Width);
                footerLabel.Height = ToTwips(Math.Max(labelSize.Height, valueSize.Height));
                footerLabel.Align = FieldAlignEnum.LeftMiddle;
                footerLabel.Font.Bold = reportSettings.PageHeaderField.Bold;
                footerLabel.Font.Size = reportSettings.PageHeaderField.Size;
                reportFooter.Fields.Add(footerLabel);

                Field footerValue = new Field();
                footerValue.Name = "txt" + firstField.FieldColumnName;
                footerValue.Text = firstField.FieldColumnName;
                footerValue.Left = ToTwips(labelSize.Width);
                footerValue.Top = 0;
                footerValue.Width = ToTwips(valueSize.Width);
                footerValue.Height = ToTwips(Math.Max(labelSize.Height, valueSize.Height));
                footerValue.Calculated = true;
                footerValue.Align = FieldAlignEnum.LeftMiddle;
                footerValue.Font.Size = reportSettings.PageHeaderField.Size;
                reportFooter.Fields.Add(footerValue);

                // Example: a measured height of 15 becomes 210 twips, so the footer is 55 + 210 =
                // 265 tall.
                footerHeight += ToTwips(Math.Max(labelSize.Height, valueSize.Height));
                reportFooter.Height = footerHeight;
            }
        }

        /// <summary>
        /// Allows the use of the value label (for a given report field) as a modifyer
        /// for the spacing under the label it is being applied to.
        /// </summary>
        /// <param name="layout">Layout</param>
        /// <param name="pageHeader">Page Header Section</param>
        /// <param name="pageDetail">Page Detail Section</param>
        /// <param name="groups">Group Collection</param>
        /// <param name="creationGraphics">Graphics object used in field label spacing calculations</param>
        /// <param name="reportFormSettings">Report Form Settings instance</param>
        /// <param name="reportID">Report to be Formatted</param>
        protected virtual void ConfigureReportDetails(Layout layout, Section pageHeader, Section pageDetail, GroupCollection groups, Graphics creationGraphics, EntityMirrorReportFormSettings reportFormSettings, string reportID, ReportSettings reportSettings, ReportEngine engine, bool showGroups, bool showMemos, bool showPageHeader, double leftStartPosition = 0)
        {
            // The full layout width, margins included, sizes the headings, rules, memo values and
            // subreports. Column fitting uses the narrower content width computed further down.
            double tReportWidth = layout.Width; //Report width in Twips
            // OnPrint is built below by appending one script per field. Clearing it first keeps a
            // second configure of the same section from running each script twice.
            pageDetail.OnPrint = "";
            pageDetail.OnFormat = "";
            pageHeader.Visible = true;
            var newFont = new Font(new FontFamily(reportSettings.PageHeaderField.FontName), reportSettings.PageHeaderField.Size, reportSettings.PageHeaderField.Bold ? FontStyle.Bold : FontStyle.Regular);

            #region Create Header and Detail Sections

            // Heading and SubHeading are each 390 tall and stacked at tops 0 and 390 across the
            // full width. The column labels start below them.
            Field headerField = new Field
            {
                Align = FieldAlignEnum.CenterTop,
                Text = "Heading",
                Name = "Heading",
                Height = 390,
                Left = ToTwips(0),
                Top = ToTwips(0),
                Width = tReportWidth,
                Font =
                {
                    Name = newFont.Name,
                    Size = newFont.Size,
                    Bold = newFont.Bold,
                    Italic = newFont.Italic
                }
            };

            var newFont2 = new Font(new FontFamily(reportSettings.PageSubHeaderField.FontName), reportSettings.PageSubHeaderField.Size, reportSettings.PageSubHeaderField.Bold ? FontStyle.Bold : FontStyle.Regular);
            Field headerSubHeaderField = new Field
            {
                Align = FieldAlignEnum.CenterBottom,
                Text = "SubHeading",
                Name = "SubHeading",
                Height = 390,
                BackColor = Color.White,
                Left = ToTwips(0),
                Top = 390,
                Width = tReportWidth,
                Font =
                {
                    Name = newFont2.Name,
                    Size = newFont2.Size,
                    Bold = newFont2.Bold,
                    Italic = newFont2.Italic
                }
            };

            // With a page header, both heading rows are added and the detail starts at 330 tall.
            // Without one, as for subreports, the header is hidden and the detail starts at 270.
            // Either value is replaced later by the lowest field bottom.
            if (showPageHeader)
            {
                pageHeader.Fields.Add(headerField);
                pageHeader.Fields.Add(headerSubHeaderField);
                pageDetail.Height = 330;
            }
            else
            {
                pageHeader.Visible = false;
                pageDetail.Height = 270;
            }

            pageDetail.Visible = true;
            pageDetail.AutoHeight = AutoSizeBehavior.CanGrow;
            
            // Settings are keyed by report ID. On the first run, the current field layout is
            // serialized and stored. On later runs, the string is parsed and each entry is applied
            // to the field with the same Name, and entries with no match are skipped.
            var setInfo = _ReportFormSettings.GetCustomSetting(reportID, string.Empty);
            if (setInfo.IsNullOrEmpty())
            {
                // The read above uses this instance's _ReportFormSettings, while this write goes
                // through the parameter. For a child assembler, the parameter is the parent's
                // settings object.
                reportFormSettings.SetCustomSetting(reportID,
                    ReportDetailFields.Select(rdf => rdf).ToSettingString());
            }
            else
            {
                bool isGoodString = true;
                IEnumerable<IRemodelable> settings = null;
                // A string that fails to parse is only traced. The fields keep their current
                // settings, and the stored string is left as it was.
                try
                {
                    settings = setInfo.ParseSettingsString();
                }
                catch (Exception)
                {
                    Trace.WriteLine("Failed to parse report settings string: " + setInfo);
                    isGoodString = false;
                }

                if (isGoodString)
                {
                    foreach (IRemodelable setting in settings)
                    {
                        ReportDetailFields.FirstOrDefault(rdf => rdf.Name == setting.Name)?.ApplySetting(setting);
                    }
                }
            }

            // The width calculator fits the columns into the area between the left and right
            // margins. The widths and heights it returns are in the unit that ToTwips converts.
            var reportContentWidth = layout.Width - layout.MarginLeft - layout.MarginRight;

            var reportDetailFieldSettings =
                new ReportDetailFieldSettingsCalculator(creationGraphics, reportContentWidth, ReportDetailFields, reportSettings);

            // currentX is the left edge of the next column, and topGroupX is where group footer
            // values start. Both are in pre-twip units.
            var currentX = leftStartPosition;
            var topGroupX = leftStartPosition;
            double yPosition;
            // With headings, labels end 50 below the subheading: 50 + 390 + 390 = 830. Without
            // headings, they start at 50.
            if (showPageHeader)
            {
                yPosition = 50 + headerSubHeaderField.Height + headerSubHeaderField.Top;
            }
            else
            {
                yPosition = 50;
            }
            // Appending fields get no column of their own. Each one's label and value are stacked
            // under the field whose AppendTo it names.
            var appendingFields = reportDetailFieldSettings.DetailFields.Where(field => field.DetailField.AppendingDetail)
                .ToList();

            // topMargin 10 becomes 140 twips, the top offset of every detail value.
            double topMargin = 10;
            // Use maximum height for field labels if there are appending fields otherwise just use the maximum of fields
            // if the appending detail should be displayed below.
            double detailsHeight = ToTwips(reportDetailFieldSettings.DetailFields
                                                                 .Where(f => f.DetailField.Visible &&
                                                                             !f.DetailField.IsUnitsField)
                                                                 .Max(f => f.LabelHeight) *
                                        (appendingFields.Any() ? 2 : 1));
            // 30 twips of space under the rule are included in the header height.
            var spacerTop = 30;
            var lineWidth = reportSettings.HeaderLine.LineWidth;
            // Example: yPosition 830, detailsHeight 560 and line width 10 give a header height of
            // 1430. Without headings, the header is 0 tall and the rule width is forced to 2, and
            // the rule is still added to the hidden section.
            if (showPageHeader)
            {
                pageHeader.Height = yPosition + detailsHeight + lineWidth + spacerTop;
            }
            else
            {
                pageHeader.Height = 0;
                lineWidth = 2;
            }

            // A rule under the labels, inset 15 at each side. Its top is yPosition + detailsHeight
            // + lineWidth, so it clears the label row by the line width.
            Field headerHorizontalLine = new Field();
            headerHorizontalLine.Name = "hdrLine";
            headerHorizontalLine.Text = "";
            headerHorizontalLine.Left = 15;
            headerHorizontalLine.Top = yPosition + detailsHeight + lineWidth;
            headerHorizontalLine.Width = tReportWidth - 30;
            headerHorizontalLine.Height = ToTwips(0);

            headerHorizontalLine.Font.Size = reportSettings.HeaderLine.Size;
            headerHorizontalLine.Border = new Border(lineWidth, Color.Black,
                ToDashStyle(reportSettings.HeaderLine.BorderStyle));

            pageHeader.Fields.Add(headerHorizontalLine);

            // fieldInset keeps the start X before the column loop moves currentX, so the memo
            // block can use the original inset. leftInset stays 0 for the whole method.
            var fieldInset = currentX;
            double leftInset = 0;
            double valueHeight = 0;

            #region Page Header Section
            // Lays the columns out left to right in Index order, skipping appending fields.
            // Grouped fields go to the group bands further down, and units fields are placed right
            // after the field that owns them.
            foreach (ReportDetailFieldCalculatedSettings field in reportDetailFieldSettings
                .DetailFields
                .Where(f => f.DetailField.Visible && !f.DetailField.AppendingDetail)
                .OrderBy(f => f.DetailField.Index))
            {
                if (!field.DetailField.HasGroup && !field.DetailField.IsUnitsField)
                {
                    // && binds tighter than ||. With headings, every field passes. Without
                    // headings, as in a subreport, a field is skipped if another field groups on
                    // its column or if its name is "Reference Miles".
                    if (showPageHeader || !ReportDetailFields.Any(rdf => rdf.FieldColumnName == field.DetailField.FieldColumnName && rdf.HasGroup) && field.DetailField.FieldName != "Reference Miles")
                    {
                        var unitsSpace = 0f;
                        var unitsField = false;
                        // A field with units gets a label 5 wider (70 twips) to span the gap
                        // before its units value, and that label is centered.
                        if (field.DetailField.HasUnitsColumn)
                        {
                            unitsSpace = 5;
                            unitsField = true;
                        }
                        var labelAppend = "";
                        string valueAppend = "";

                        // Takes the first appending field whose AppendTo is this exact object,
                        // compared by reference. Its label goes on a second label line in
                        // parentheses, and its value column goes under this field's value.
                        foreach (ReportDetailFieldCalculatedSettings fc in appendingFields)
                        {
                            if (ReferenceEquals(fc.DetailField.AppendTo, field.DetailField))
                            {
                                labelAppend = "(" + fc.Label + ")";
                                valueAppend = fc.DetailField.FieldColumnName;
                                break;
                            }
                        }

                        var newLabel = new Field();
                        newLabel.Name = field.Label;
                        newLabel.Text = field.Label + Environment.NewLine + labelAppend;
                        newLabel.Left = ToTwips(currentX);
                        // Labels are bottom-aligned on yPosition + detailsHeight. Example: with
                        // yPosition 830 and a label height of 20 (280 twips) doubled to 560
                        // because appending fields exist, a single-line label gets top 830 + 560 −
                        // 280 = 1110, and a two-line label gets top 830.
                        newLabel.Top = yPosition + detailsHeight -
                                       ToTwips(field.LabelHeight * (labelAppend.IsNullOrEmpty() ? 1 : 2));
                        newLabel.Width = ToTwips(field.LabelWidth + unitsSpace);
                        newLabel.Height = ToTwips(field.LabelHeight * (labelAppend.IsNullOrEmpty() ? 1 : 2));
                        newLabel.Font.Bold = reportSettings.DetailFieldHeader.Bold;
                        newLabel.Font.Size = reportSettings.DetailFieldHeader.Size;
                        newLabel.Font.Name = reportSettings.DetailFieldHeader.FontName;
                        newLabel.Align = FieldAlignEnum.CenterMiddle;

                        var newHeaderField = (Field)pageHeader.Fields.Add(newLabel);

                        // Numeric labels are right-aligned so they sit over right-aligned values.
                        // The units check after this one overrides that with center alignment.
                        if (field.DetailField.DataType.IsNumeric())
                        {
                            newHeaderField.Align = FieldAlignEnum.RightMiddle;
                        }

                        if (unitsField)
                        {
                            newHeaderField.Align = FieldAlignEnum.CenterMiddle;
                        }

                        if (!field.DetailField.HeaderFormat.IsNullOrEmpty())
                        {
                            newHeaderField.Format = field.DetailField.HeaderFormat;
                        }

                        newHeaderField.WordWrap = true;
                        Trace.WriteLine(string.Format("Detail Field Label Dimensions: ({0}, {1}, {2}, {3})", newHeaderField.Left, newHeaderField.Top, newHeaderField.Width, newHeaderField.Height));
                        // detailsHeight can grow here after the header height and the rule have
                        // already been set. It only affects where later labels are placed.
                        detailsHeight = Math.Max(detailsHeight, newHeaderField.Height);

                        // Name and Text are both the column name. Once Calculated is set below,
                        // the Text is evaluated as an expression, so the field prints that
                        // column's value.
                        var valueField = new Field();
                        valueField.Name = field.DetailField.FieldColumnName;
                        valueField.Text = field.DetailField.FieldColumnName;
                        valueField.Left = ToTwips(currentX);
                        valueField.Top = ToTwips(topMargin);
                        valueField.Width = ToTwips(field.ValueWidth);
                        valueField.Height = ToTwips(field.ValueHeight);
                        valueField.Font.Size = reportSettings.DetailFieldValue.Size;
                        valueField.Font.Name = reportSettings.DetailFieldValue.FontName;
                        valueField.Align = FieldAlignEnum.CenterBottom;
                        var newValueField = (Field)pageDetail.Fields.Add(valueField);
                        // Kept in pre-twip units. The single-memo branch reads it to move the memo
                        // block down.
                        valueHeight = Math.Max(valueHeight, field.ValueHeight * (appendingFields.Contains(field) ? 2 : 1));

                        // Each field's script is appended to the section's OnPrint, in column
                        // order.
                        if (!field.DetailField.VBScript.IsNullOrEmpty())
                        {
                            pageDetail.OnPrint += field.DetailField.VBScript + Environment.NewLine;
                        }

                        // The appended value sits directly under this field's value. Its OnPrint
                        // script wraps the value in parentheses and clears Calculated so the
                        // wrapped text prints as is. For example, 12 becomes "(12)", and the "("
                        // test stops a second run from printing "((12))".
                        if (!labelAppend.IsNullOrEmpty())
                        {
                            Field newLabelValue = new Field();
                            newLabelValue.Name = "txt" + valueAppend;
                            newLabelValue.Text = valueAppend;
                            newLabelValue.Left = ToTwips(currentX);
                            newLabelValue.Top = newValueField.Bottom;
                            newLabelValue.Width = ToTwips(field.ValueWidth);
                            newLabelValue.Height = ToTwips(field.ValueHeight);
                            newLabelValue.Font.Size = reportSettings.DetailFieldValue.Size;
                            newLabelValue.Font.Name = reportSettings.DetailFieldValue.FontName;
                            newLabelValue.Align = FieldAlignEnum.CenterBottom;
                            newLabelValue.Calculated = true;
                            var labelFieldValue = (Field)pageDetail.Fields.Add(newLabelValue);
                            pageDetail.OnPrint += "If (Left(" + labelFieldValue.Name + ".Value, 1) <> \"(\")" + '\n';
                            pageDetail.OnPrint += "Then" + '\n';
                            pageDetail.OnPrint += labelFieldValue.Name + ".Calculated = False" + '\n';
                            pageDetail.OnPrint += labelFieldValue.Name + ".Value = \"(\" & " + labelFieldValue.Name + ".Value & \")\"" + '\n';
                            pageDetail.OnPrint += "EndIf" + '\n';
                        }

                        if (!field.DetailField.FieldFormat.IsNullOrEmpty())
                        {
                            newValueField.Format = field.DetailField.FieldFormat;
                        }

                        // The expression compares the column's text with "True" and prints the
                        // field's TrueString or FalseString in its place.
                        if (field.DetailField.ViewType == ViewType.CheckBox)
                        {
                            newValueField.Text = "iif(" + field.DetailField.FieldColumnName + "=\"True\", \"" + field.DetailField.TrueString + "\",\"" + field.DetailField.FalseString + "\")";
                        }

                        if (field.DetailField.DataType.IsNumeric())
                        {
                            newValueField.Align = FieldAlignEnum.RightBottom;
                        }

                        // Dates are right-aligned at the bottom, the same way as numbers.
                        if (field.DetailField.DataType == typeof(DateTime))
                        {
                            newValueField.Align = FieldAlignEnum.RightBottom;
                        }

                        newValueField.Calculated = true;

                        Trace.WriteLine(string.Format("Detail Field Value Dimensions: ({0}, {1}, {2}, {3})", newValueField.Left, newValueField.Top, newValueField.Width, newValueField.Height));
                        // Advances by the value width plus the spacing. The label width only sizes
                        // the label itself. Example: x 0, value width 60 and spacing 8 give the
                        // next x of 68.
                        currentX += field.ValueWidth + (float)reportDetailFieldSettings.FieldSpacing;

                        // Add Units field if needed
                        if (field.DetailField.HasUnitsColumn)
                        {
                            // Each units column that has calculated settings goes right after the
                            // value. The spacing is taken back and the 5 units gap added.
                            // Continuing the example: 68 − 8 + 5 = 65, and a units width of 20
                            // moves x to 65 + 20 + 8 = 93.
                            foreach (var unitCol in field.DetailField.UnitColumns)
                            {
                                ReportDetailFieldCalculatedSettings unitSettings = reportDetailFieldSettings.DetailFields
                                                                                                            .FirstOrDefault(rdf => unitCol == rdf.DetailField.FieldColumnName);
                                if (unitSettings != null)
                                {
                                    currentX -= (float)reportDetailFieldSettings.FieldSpacing;
                                    currentX += unitsSpace;


                                    var valueUnitsField = new Field();
                                    valueUnitsField.Name = "txt" + unitSettings.DetailField.FieldColumnName;
                                    valueUnitsField.Text = unitSettings.DetailField.FieldColumnName;
                                    valueUnitsField.Left = ToTwips(currentX);
                                    valueUnitsField.Top = ToTwips(topMargin);
                                    valueUnitsField.Width = ToTwips(unitSettings.ValueWidth);
                                    valueUnitsField.Height = ToTwips(unitSettings.ValueHeight);
                                    valueUnitsField.Font.Size = reportSettings.DetailFieldValue.Size;
                                    valueUnitsField.Font.Name = reportSettings.DetailFieldValue.FontName;
                                    valueUnitsField.Align = FieldAlignEnum.LeftBottom;
                                    valueUnitsField.Calculated = true;
                                    var newValueUnitsField = (Field)pageDetail.Fields.Add(valueUnitsField);

                                    currentX += unitSettings.ValueWidth + (float)reportDetailFieldSettings.FieldSpacing;
                                }
                            }
                        }
                    }
                }
            }

            // The detail height becomes the lowest bottom of any visible field. Max throws
            // InvalidOperationException if no field is visible.
            pageDetail.Height = pageDetail.Fields.Where(field => field.Visible).Max(field => field.Bottom);

            #region MEMOs Block Formatting
            // Memo blocks need at least one memo field, this instance's ShowMemos and the
            // showMemos argument, all true.
            var memosToDisplay = ReportDetailFields.Any(rdf => rdf.ViewType == ViewType.Memo);
            var currentYPosition = pageDetail.Height;
            double currentXPosition = ToTwips(leftInset);
            // Memo blocks start below every detail column, at the detail height just computed.
            if (memosToDisplay && ShowMemos && showMemos)
            {
                var labelFont = new Font(new FontFamily(reportSettings.DetailFieldHeader.FontName), reportSettings.DetailFieldHeader.Size, FontStyle.Bold);
                var valueFont = new Font(new FontFamily(reportSettings.DetailFieldValue.FontName), reportSettings.DetailFieldValue.Size);
                var memoHorizontalSpaceing = ToTwips(5);
                var memoVerticalSpaceing = ToTwips(0);
                // The label column is as wide as the widest "Name:" among the memo fields, so
                // every memo value starts at the same x. ToDictionary throws if the same field
                // object appears twice.
                var memoLabelMaxWidth = ToTwips(
                    ReportDetailFields.Where(rdf => rdf.ViewType == ViewType.Memo)
                                      .ToDictionary(
                                          f => f,
                                          f => creationGraphics.MeasureString(f.FieldName + ":", labelFont).Width)
                                      .Values.Max());
                foreach (ReportDetailField reportDetailField in ReportDetailFields.Where(rdf => rdf.ViewType == ViewType.Memo))
                {
                    var memoWDetailWidth = tReportWidth - memoLabelMaxWidth - memoHorizontalSpaceing;
                    // When the columns start within 200 and there is exactly one memo, the block
                    // moves down by valueHeight as stored plus 140 and starts at the inset. With
                    // several memos, each block starts at the current y and at x 0.
                    if (fieldInset < 200)
                    {
                        if (ReportDetailFields.Count(rdf => rdf.ViewType == ViewType.Memo) == 1)
                        {
                            currentYPosition += valueHeight + ToTwips(topMargin);
                            currentXPosition = ToTwips(fieldInset);
                            memoWDetailWidth = tReportWidth - memoLabelMaxWidth - ToTwips(fieldInset);
                        }
                    }
                    // The label height is measured from FieldName without the colon. The width
                    // comes from the shared label column computed above.
                    SizeF memoLabelSize = creationGraphics.MeasureString(reportDetailField.FieldName, labelFont);
                    var memoLabelHeight = ToTwips(memoLabelSize.Height);
                    var memoLabel = new TextField("lbl" + reportDetailField.FieldColumnName,
                        reportDetailField.FieldName + ":", currentXPosition, currentYPosition, memoLabelMaxWidth, memoLabelHeight);
                    memoLabel.Font.Bold = reportSettings.DetailFieldHeader.Bold;
                    memoLabel.Font.Size = reportSettings.DetailFieldHeader.Size;
                    memoLabel.Font.Name = reportSettings.DetailFieldHeader.FontName;
                    memoLabel.Align = FieldAlignEnum.LeftBottom;
                    pageDetail.Fields.Add(memoLabel);
                    // Each memo adds its label height plus 70 to the detail height, and the spacer
                    // adds 70 more. The value can still grow when rendered, because of
                    // CanGrowAndShrink.
                    pageDetail.Height += memoLabelHeight + memoHorizontalSpaceing;
                    // The value starts 70 past the label column and fills the rest of the report
                    // width.
                    currentXPosition += memoLabelMaxWidth + memoHorizontalSpaceing;

                    var memoValue = new Field();
                    memoValue.Name = "txt" + reportDetailField.FieldColumnName;
                    memoValue.Text = reportDetailField.FieldColumnName;
                    memoValue.Left = currentXPosition;
                    memoValue.Top = currentYPosition;
                    memoValue.Width = memoWDetailWidth;
                    memoValue.Height = memoLabelHeight;
                    memoValue.Font.Bold = reportSettings.DetailFieldValue.Bold;
                    memoValue.Font.Size = reportSettings.DetailFieldValue.Size;
                    memoValue.Font.Name = reportSettings.DetailFieldValue.FontName;
                    memoValue.Calculated = true;
                    memoValue.Align = FieldAlignEnum.LeftBottom;
                    memoValue.AutoHeight = AutoSizeBehavior.CanGrowAndShrink;
                    memoValue.WordWrap = true;
                    memoValue.Border = new Border(0.0, Color.Transparent, DashStyle.Solid);
                    memoValue.MarginLeft = memoVerticalSpaceing;
                    memoValue.MarginRight = memoVerticalSpaceing;
                    memoValue.MarginTop = memoVerticalSpaceing;
                    memoValue.MarginBottom = memoVerticalSpaceing;
                    memoValue.BackColor = Color.Transparent;
                    var newMemoValueField = (Field)pageDetail.Fields.Add(memoValue);
                    // due to auto height may need to adjust yposition before assigning height.
                    currentYPosition += memoLabelHeight + memoHorizontalSpaceing;
                    currentXPosition = 0;

                    // A transparent spacer, 70 tall, placed under the value's design bottom and
                    // spanning the full width.
                    var spacer = new Field();
                    spacer.Name = "spacer" + reportDetailField.FieldColumnName;
                    spacer.Text = "";
                    spacer.Left = ToTwips(0);
                    spacer.Top = newMemoValueField.Top + newMemoValueField.Height;
                    spacer.Height = memoHorizontalSpaceing;
                    spacer.Width = tReportWidth;
                    spacer.Visible = true;
                    spacer.BackColor = Color.Transparent;
                    var spacerField = (Field)pageDetail.Fields.Add(spacer);

                    pageDetail.Height += memoHorizontalSpaceing;

                    if (!reportDetailField.VBScript.IsNullOrEmpty())
                    {
                        pageDetail.OnPrint += reportDetailField.VBScript + Environment.NewLine;
                    }
                }
            }
            #endregion

            #region Subreport Building Section

            // Each subreport spans the full report width, with 70-twip margins on every side.
            float rButtonWidth = (float)tReportWidth;
            var detailBlockMargin = ToTwips(5); //Buttons and Tables
            var rubberBandMargins = ToTwips(5); //Rubber Band Sections
            // Each child is stacked below the memo blocks. currentXPosition is 0 here, both when
            // memos ran (reset after each memo) and when they did not (ToTwips of leftInset 0).
            foreach (KeyValuePair<IRelationshipResolver, ReportAssembler> sub in SubReports)
            {
                ReportAssembler subReport = sub.Value;
                var subForeign = sub.Key;
                var subReportField = new SubreportField();
                // The field is named after the resolver's TableKey.
                subReportField.Name = subForeign.ForeignInitializer.TableKey;
                subReportField.Left = currentXPosition;
                subReportField.Top = currentYPosition;
                subReportField.Width = rButtonWidth;
                subReportField.Height = 1000;
                subReportField.AutoHeight = AutoSizeBehavior.CanGrow;
                subReportField.MarginLeft = detailBlockMargin;
                subReportField.MarginRight = detailBlockMargin;
                subReportField.MarginTop = detailBlockMargin;
                subReportField.MarginBottom = detailBlockMargin;
                subReportField.BackColor = Color.Transparent;
                subReportField.OutlinesVisible = true;

                pageDetail.Fields.Add(subReportField);

                // Built as an expression and evaluated for each parent row. Example: if the
                // child's entity ID column is A, this report's foreign ID column is B, and B holds
                // 42 in the current row, the child is filtered to [A] = '42'.
                var subReportFilterExpression = " \"[" + subReport.SubReportQueryKey.EntityIDColumnName + "] = '\" & [" + SubReportQueryKey.ForeignIDColumnName + "] & \"'\" ";
                subReportField.SubreportFilter = subReportFilterExpression;
                subReportField.SubreportFilter.Expression = subReportFilterExpression;
                subReportField.SubreportFilter.IsExpression = true;
                Trace.WriteLine((string)subReportField.SubreportFilter);

                var newSubreport = new C1.Win.FlexReport.C1FlexReport();

                Section newSubreportHeader = newSubreport.Sections[SectionTypeEnum.PageHeader];
                Section newSubreportFields = newSubreport.Sections[SectionTypeEnum.Detail];
                GroupCollection newSubreportGroups = newSubreport.Groups;

                // The child lays out into the fresh subreport's sections with headings, groups and
                // left inset off. It takes this assembler's ShowMemos as its memo flag and reads
                // its own stored settings by its own ReportInfo.ID. Its SubReports are nested the
                // same way.
                subReport.ConfigureReportDetails(layout, newSubreportHeader, newSubreportFields, newSubreportGroups, creationGraphics,
                   _ReportFormSettings, subReport.ReportInfo.ID, reportSettings, engine, false, ShowMemos, false, leftInset);
                // The parent's detail section grows by the child's designed detail height.
                pageDetail.Height += newSubreportFields.Height;

                // Groups the child's rows on its ForeignIDColumnName without sorting. The column
                // labels are then moved from the page header into the group header, so they print
                // once for each group.
                newSubreport.Groups.Add("Group1", subReport.SubReportQueryKey.ForeignIDColumnName, SortEnum.NoSort);

                // GroupHeader1 is emptied first, so only the moved page-header fields (labels and
                // rule) are left in it.
                foreach (FieldBase field in newSubreport.Sections[SectionTypeEnum.GroupHeader1].Fields)
                {
                    newSubreport.Sections[SectionTypeEnum.GroupHeader1].Fields.Remove(field);
                }

                foreach (FieldBase field in newSubreport.Sections[SectionTypeEnum.PageHeader].Fields)
                {
                    newSubreport.Sections[SectionTypeEnum.GroupHeader1].Fields.Add(field);
                }
                newSubreport.Sections[SectionTypeEnum.GroupHeader1].Visible = true;

                subReportField.Subreport = newSubreport;

                // Each subreport slot moves the next one down by its starting height plus the
                // margin. The actual height comes from CanGrow at render time, so the starting
                // height of 1000 is only a minimum.
                currentYPosition += subReportField.Height + rubberBandMargins;
            }
            #endregion

            #region Group Rubber Band Building Section
            // Visible grouped fields, in Index order. The loop below reorders them by GroupNumber,
            // and OrderBy is stable, so Index order is kept within each group number.
            List<ReportDetailFieldCalculatedSettings> groupFields =
                new List<ReportDetailFieldCalculatedSettings>();
            groupFields.AddRange(reportDetailFieldSettings.DetailFields.Where(f => f.DetailField.Visible &&
                                                                                   f.DetailField.HasGroup)
                                                          .OrderBy(f => f.DetailField.Index));

            var fields = new List<FieldBase>();
            if (showGroups)
            {
                Group groupNewLevel = null;
                ReportDetailFieldCalculatedSettings previousGroup = null;
                // Group layout restarts at x 0, and each level sets its own indent in the switch.
                currentX = 0;
                // Set for the label spacings
                float fontSize = 12;
                SizeF widthMeasureSize = new SizeF();
                SizeF labelMeasureSize = new SizeF();
                ReportSettings.SectionHeaderSettings currentGroupSettings = null;

                foreach (var group in groupFields.OrderBy(gr => gr.DetailField.GroupNumber))
                {
                    Section sectionScape;
                    double sectionHeaderMargin;

                    // A new group level starts whenever GroupNumber changes, sorted ascending on
                    // that level's first field. Later fields with the same number share the level
                    // and are measured with its settings.
                    if (groupNewLevel == null || ReferenceEquals(previousGroup, null) ||
                        (previousGroup.DetailField.GroupNumber != group.DetailField.GroupNumber))
                    {
                        groupNewLevel =
                            groups.Add("group", group.DetailField.FieldColumnName, SortEnum.Ascending);
                        previousGroup = group;
                        switch (previousGroup.DetailField.GroupNumber)
                        {
                            // Level 1 keeps whole groups on one page. The indent is 0.15 ×
                            // 71.4285714 ≈ 10.71, which ToTwips turns into about 150 twips, and
                            // levels 2, 3 and 4 give 300, 450 and 600.
                            case 1:
                                groupNewLevel.KeepTogether = KeepTogetherEnum.KeepWholeGroup;
                                currentGroupSettings = reportSettings.SectionHeaders.Section1;
                                fontSize = currentGroupSettings.Size;
                                currentX = 0.15f * 71.4285714f;
                                topGroupX = currentX;
                                widthMeasureSize = creationGraphics.MeasureString(
                                    group.DetailField.LongestValue,
                                    new Font(new FontFamily(currentGroupSettings.FontName), fontSize, currentGroupSettings.FontStyle));
                                labelMeasureSize = creationGraphics.MeasureString(
                                    group.DetailField.FieldName,
                                    new Font(new FontFamily(currentGroupSettings.FontName), fontSize, currentGroupSettings.FontStyle));

                                // The header band is as tall as the longest value measured in this
                                // level's font.
                                groupNewLevel.SectionHeader.Height = ToTwips(widthMeasureSize.Height);
                                groupNewLevel.SectionHeader.Visible = true;
                                groupNewLevel.SectionHeader.BackColor = currentGroupSettings.Color;
                                groupNewLevel.SectionFooter.BackColor = Color.White;
                                break;
                            case 2:
                                {
                                    currentGroupSettings = reportSettings.SectionHeaders.Section2;
                                    fontSize = currentGroupSettings.Size;
                                    currentX = 0.30f * 71.4285714f;
                                    topGroupX = currentX;
                                    widthMeasureSize = creationGraphics.MeasureString(
                                        group.DetailField.LongestValue,
                                        new Font(new FontFamily(currentGroupSettings.FontName), fontSize, currentGroupSettings.FontStyle));
                                    labelMeasureSize = creationGraphics.MeasureString(
                                    group.DetailField.FieldName,
                                    new Font(new FontFamily(currentGroupSettings.FontName), fontSize, currentGroupSettings.FontStyle));

                                    groupNewLevel.SectionHeader.Height = ToTwips(widthMeasureSize.Height);
                                    groupNewLevel.SectionHeader.Visible = true;
                                    groupNewLevel.SectionHeader.BackColor = currentGroupSettings.Color;
                                    groupNewLevel.SectionFooter.BackColor = Color.White;
                                    // Level 2 also gets a full-width rule, 1 wide, at the top of
                                    // its footer.
                                    Field groupFooterHorizontalLine = new Field();
                                    groupFooterHorizontalLine.Name = "groupTwoFooterLineSolid";
                                    groupFooterHorizontalLine.Text = "";
                                    groupFooterHorizontalLine.Left = ToTwips(0);
                                    groupFooterHorizontalLine.Top = ToTwips(0);
                                    groupFooterHorizontalLine.Width = tReportWidth;
                                    groupFooterHorizontalLine.Height = ToTwips(0);

                                    groupFooterHorizontalLine.Border = new Border(1, Color.Black, DashStyle.Solid);

                                    Field groupTwoFooterHorizontalLineSolid =
                                        (Field)groupNewLevel.SectionFooter.Fields.Add(groupFooterHorizontalLine);
                                    break;
                                }
                            case 3:
                                {
                                    currentGroupSettings = reportSettings.SectionHeaders.Section3;
                                    fontSize = currentGroupSettings.Size;
                                    currentX = 0.45f * 71.4285714f;
                                    topGroupX = currentX;
                                    widthMeasureSize = creationGraphics.MeasureString(
                                        group.DetailField.LongestValue,
                                        new Font(new FontFamily(currentGroupSettings.FontName), fontSize, currentGroupSettings.FontStyle));
                                    labelMeasureSize = creationGraphics.MeasureString(
                                    group.DetailField.FieldName,
                                    new Font(new FontFamily(currentGroupSettings.FontName), fontSize, currentGroupSettings.FontStyle));

                                    groupNewLevel.SectionHeader.Height = ToTwips(widthMeasureSize.Height);
                                    groupNewLevel.SectionHeader.Visible = true;
                                    groupNewLevel.SectionHeader.BackColor = currentGroupSettings.Color;
                                    break;
                                }

                            case 4:
                                {
                                    currentGroupSettings = reportSettings.SectionHeaders.Section4;
                                    fontSize = currentGroupSettings.Size;
                                    currentX = 0.60f * 71.4285714f;
                                    topGroupX = currentX;
                                    widthMeasureSize = creationGraphics.MeasureString(
                                        group.DetailField.LongestValue,
                                        new Font(new FontFamily(currentGroupSettings.FontName), fontSize, currentGroupSettings.FontStyle));
                                    labelMeasureSize = creationGraphics.MeasureString(
                                    group.DetailField.FieldName,
                                    new Font(new FontFamily(currentGroupSettings.FontName), fontSize, currentGroupSettings.FontStyle));

                                    groupNewLevel.SectionHeader.Height = ToTwips(widthMeasureSize.Height);
                                    groupNewLevel.SectionHeader.Visible = true;
                                    groupNewLevel.SectionHeader.BackColor = currentGroupSettings.Color;
                                    break;
                                }

                            // A GroupNumber outside 1 to 4 throws NotSupportedException.
                            default:
                                throw new NotSupportedException();
                        }
                        // Heights measured for the level's first field are copied to every later
                        // field in the same level through previousGroup.
                        group.LabelHeight = widthMeasureSize.Height;
                        group.ValueHeight = widthMeasureSize.Height;
                    }
                    else
                    {
                        widthMeasureSize = creationGraphics.MeasureString(
                                        group.DetailField.LongestValue,
                                        new Font(new FontFamily(currentGroupSettings.FontName), fontSize, currentGroupSettings.FontStyle));
                        labelMeasureSize = creationGraphics.MeasureString(
                                        group.DetailField.FieldName,
                                        new Font(new FontFamily(currentGroupSettings.FontName), fontSize, currentGroupSettings.FontStyle));
                    }

                    group.ValueWidth = widthMeasureSize.Width;
                    group.LabelHeight = previousGroup.LabelHeight;
                    group.ValueHeight = previousGroup.ValueHeight;
                    group.LabelWidth = labelMeasureSize.Width;

                    // Header-type fields put a label and a value in the header, advancing
                    // currentX. Footer-type fields put only a value in the footer, starting at
                    // topGroupX. Any other type throws.
                    if (group.DetailField.DisplayGroup)
                    {
                        if (group.DetailField.GroupType == ReportDetailField.GroupTypes.Header)
                        {
                            sectionScape = groupNewLevel.SectionHeader;
                            sectionHeaderMargin = currentX;
                            var newLabel = new Field();
                            newLabel.Name = "lbl" + group.DetailField.FieldColumnName;
                            newLabel.Text = group.DetailField.FieldName;
                            newLabel.Left = ToTwips(sectionHeaderMargin);
                            newLabel.Top = ToTwips(0);
                            newLabel.Width = ToTwips(group.LabelWidth);
                            // The label is at least as tall as the section, so it fills the header
                            // band, and the band is raised to match below.
                            newLabel.Height = Math.Max(ToTwips(group.LabelHeight), sectionScape.Height);
                            newLabel.Align = FieldAlignEnum.LeftMiddle;
                            newLabel.Font.Bold = currentGroupSettings.Bold;
                            newLabel.Font.Size = fontSize;
                            newLabel.Border = new Border(0, currentGroupSettings.BorderColor, DashStyle.Solid);

                            Field newGroupLabelField = (Field)sectionScape.Fields.Add(newLabel);
                            currentX += group.LabelWidth;
                            sectionHeaderMargin = currentX;

                            Field newGroupField = new Field();
                            newGroupField.Name = "txt" + group.DetailField.FieldColumnName;
                            newGroupField.Text = group.DetailField.FieldColumnName;
                            newGroupField.Left = ToTwips(sectionHeaderMargin);
                            newGroupField.Top = ToTwips(0);
                            newGroupField.Width = ToTwips(group.ValueWidth + (float)reportDetailFieldSettings.FieldSpacing);
                            newGroupField.Height = Math.Max(ToTwips(group.LabelHeight), sectionScape.Height);

                            newGroupField.Calculated = true;
                            newGroupField.Align = FieldAlignEnum.LeftMiddle;
                            newGroupField.Font.Size = fontSize;
                            newGroupField.Border = new Border(0, currentGroupSettings.BorderColor, DashStyle.Solid);

                            Field newGroupValueField = (Field)sectionScape.Fields.Add(newGroupField);

                            currentX += group.ValueWidth + (float)reportDetailFieldSettings.FieldSpacing;
                            sectionScape.Height = Math.Max(ToTwips(group.LabelHeight), sectionScape.Height);
                        }
                        else if (group.DetailField.GroupType == ReportDetailField.GroupTypes.Footer)
                        {
                            sectionScape = groupNewLevel.SectionFooter;
                            // Footer values run from the level's indent and advance by value width
                            // plus spacing. Their font is one point smaller than the level's font,
                            // and whether they are Calculated follows IsCalculated.
                            sectionHeaderMargin = topGroupX;
                            topGroupX += group.ValueWidth + (float)reportDetailFieldSettings.FieldSpacing;
                            var spacing = ToTwips(group.LabelHeight);

                            Field newGroupField = new Field();
                            newGroupField.Name = "txt" + group.DetailField.FieldColumnName;
                            newGroupField.Text = group.DetailField.FieldColumnName;
                            newGroupField.Left = ToTwips(sectionHeaderMargin);
                            newGroupField.Top = ToTwips(0);
                            newGroupField.Width = ToTwips(group.ValueWidth);
                            newGroupField.Height = Math.Max(spacing, sectionScape.Height);
                            newGroupField.Calculated = group.DetailField.IsCalculated;
                            newGroupField.Align = FieldAlignEnum.LeftBottom;
                            newGroupField.Font.Bold = currentGroupSettings.Bold;
                            newGroupField.Font.Size = fontSize - 1;
                            newGroupField.Border = new Border(0, currentGroupSettings.BorderColor, DashStyle.Solid);

                            Field newGroupValueField = (Field)sectionScape.Fields.Add(newGroupField);
                            sectionScape.Height = Math.Max(spacing, sectionScape.Height);
                            sectionScape.Visible = true;
                            fields.Add(newGroupValueField);
                        }
                        else
                        {
                            throw new NotSupportedException();
                        }
                    }
                    else
                    {
                        // Hides both bands of the current level. A later Footer-type field in the
                        // same level that is displayed makes the footer visible again.
                        groupNewLevel.SectionHeader.Visible = false;
                        groupNewLevel.SectionFooter.Visible = false;
                    }
                }
            }
            #endregion
            #endregion
            #endregion
        }

        protected void CorrectPRNameForNonPRs(DataSet dataSet)
        {
            // The corridor column name is found by reflection: the linear reference initializer's
            // entity type, then its CorridorID property, then that property's
            // ColumnAttribute.Name. This throws NullReferenceException if the initializer is not
            // an EntityDBInitializer or the property has no such attribute.
            string corridorIdCol =
                (_LinearReferenceDBSet.EntityInitializer as EntityDBInitializer).Type.GetRuntimeProperty("CorridorID")
                                                                                                  .GetCustomAttribute<ColumnAttribute>()
                                                                                                  .Name;
            foreach (DataRow dr in dataSet.Tables[0].Rows)
            {
                // The unboxing cast requires the column to hold an int, so DBNull throws
                // InvalidCastException. Rows with corridor ID 0 get "[N/A]" in PRName, and table 0
                // must have both columns.
                if ((int)dr[corridorIdCol] == 0)
                {
                    dr["PRName"] = "[N/A]";
                }
            }
        }

        /// <summary>
        /// The dash style of a border drawn in the style the report settings name (the same name).
        /// </summary>
        internal static DashStyle ToDashStyle(BorderStyleEnum borderStyle)
        {
            // Enum.Parse throws ArgumentException when DashStyle has no member of that name.
            return (DashStyle)Enum.Parse(typeof(DashStyle), borderStyle.ToString());
        }

        protected void FormatLayout(C1.Win.FlexReport.C1FlexReport report, ReportSettings.LayoutSettings layoutSettings)
        {
            // The settings name the orientation by the C1.Report kind; the engine takes its own kind of the same name.
            report.Layout.Orientation = (C1.Win.FlexReport.OrientationEnum)Enum.Parse(typeof(C1.Win.FlexReport.OrientationEnum), layoutSettings.Orientation.ToString());
            // Width and margins are copied without conversion, so the settings must already be in
            // the report's units.
            report.Layout.Width = layoutSettings.Width;
            report.Layout.MarginLeft = layoutSettings.MarginLeft;
            report.Layout.MarginRight = layoutSettings.MarginRight;
            report.Layout.MarginTop = layoutSettings.MarginTop;
            report.Layout.MarginBottom = layoutSettings.MarginBottom;
        }

        private void FormatPageFooter(C1.Win.FlexReport.C1FlexReport report, ReportSettings reportSettings)
        {
            // The footer is 569 tall and holds two rows, at tops 180 and about 360.
            Section footer = report.Sections[SectionTypeEnum.PageFooter];
            footer.Height = 569;
            footer.Visible = true;

            Field reportDate = new Field();
            reportDate.Name = "Date";
            // Calculated "now" prints the current date and time when the report is rendered.
            reportDate.Text = "now";
            reportDate.Left = ToTwips(0);
            reportDate.Top = 180;
            reportDate.Width = 4335;
            reportDate.Height = 195;
            reportDate.Calculated = true;
            reportDate.Font.Name = "Segoe UI";
            reportDate.Font.Size = 6f;
            Field pageDate = (Field)footer.Fields.Add(reportDate);

            Field reportHeader = new Field();
            reportHeader.Name = "Footer";
            reportHeader.Text = "Footer";
            reportHeader.Left = 3435;
            reportHeader.Top = 180;
            reportHeader.Width = 9285;
            reportHeader.Height = 195;
            reportHeader.Align = FieldAlignEnum.CenterBottom;
            reportHeader.Font.Name = "Segoe UI";
            reportHeader.Font.Size = 6f;
            Field pageHeader = (Field)footer.Fields.Add(reportHeader);

            // Spans the full width and is right-aligned on the same row as the date, so the code
            // prints at the right edge. Calculated is false, so the text prints literally.
            Field reportCode = new Field { Text = "ReportCode" };
            reportCode.Name = "ReportCode";
            reportCode.Left = ToTwips(0);
            reportCode.Top = 180;
            reportCode.Width = report.Layout.Width;
            reportCode.Height = 195;
            reportCode.Calculated = false;
            reportCode.Align = FieldAlignEnum.RightBottom;
            reportCode.Font.Name = "Segoe UI";
            reportCode.Font.Size = 6f;
            Field pageCode = (Field)footer.Fields.Add(reportCode);

            Field reportStamp = new Field { Text = "" };
            reportStamp.Name = "RSVer";
            reportStamp.Left = ToTwips(0);
            reportStamp.Top = 360;
            reportStamp.Width = 4335;
            reportStamp.Height = 195;
            reportStamp.Align = FieldAlignEnum.LeftBottom;
            reportStamp.Font.Name = "Segoe UI";
            reportStamp.Font.Size = 6f;
            Field pageStamp = (Field)footer.Fields.Add(reportStamp);

            // The expression joins the page number and count, for example "Page 2 of 7".
            Field pages = new Field { Text = "\"Page \" & [Page] & \" of \" & [Pages]" };
            pages.Name = "Text76";
            pages.Left = ToTwips(0);
            pages.Top = 368;
            pages.Width = report.Layout.Width;
            pages.Height = 179;
            pages.Calculated = true;
            pages.Align = FieldAlignEnum.RightTop;
            pages.Font.Name = "Segoe UI";
            pages.Font.Size = 6f;
            Field pagePages = (Field)footer.Fields.Add(pages);
        }

        private void FormatReportHeader(C1.Win.FlexReport.C1FlexReport report, ReportSettings reportSettings)
        {
            Layout layout = report.Layout;
            Section header = report.Sections[SectionTypeEnum.Header];
            // The cover sheet header is 1440 tall. It is followed by a forced page break.
            header.Height = 1440;
            header.Visible = true;

            Field reportHeading1 = new Field();
            reportHeading1.Name = "Heading1";
            reportHeading1.Text = ReportInfo.Title;
            reportHeading1.Left = ToTwips(0);
            reportHeading1.Top = 180;
            reportHeading1.Width = layout.Width;
            reportHeading1.Height = 1080;
            reportHeading1.BackColor = Color.White;
            reportHeading1.Align = FieldAlignEnum.CenterMiddle;
            reportHeading1.Font.Size = 21.75f;
            reportHeading1.Font.Bold = true;
            Field pageHeading1 = (Field)header.Fields.Add(reportHeading1);

            Field reportHeading2 = new Field();
            reportHeading2.Name = "SubHeading1";
            reportHeading2.Text = SubTitle;
            reportHeading2.Left = ToTwips(0);
            reportHeading2.Top = 1305;
            reportHeading2.Width = layout.Width;
            reportHeading2.Height = 285;
            reportHeading2.Align = FieldAlignEnum.CenterBottom;
            reportHeading2.BackColor = Color.White;
            reportHeading2.Font.Bold = true;
            reportHeading2.Font.Size = 6f;
            reportHeading2.Font.Name = "Segoe UI";
            Field pageHeading2 = (Field)header.Fields.Add(reportHeading2);

            Field reportCounty = new Field();
            reportCounty.Name = "txtJurisdiction";
            reportCounty.Text = "Jurisdiction";
            reportCounty.Left = ToTwips(0);
            reportCounty.Top = 1805;
            reportCounty.Width = layout.Width;
            reportCounty.Height = 285;
            reportCounty.Align = FieldAlignEnum.CenterTop;
            reportCounty.BackColor = Color.White;
            reportCounty.Font.Bold = true;
            reportCounty.Font.GdiCharSet = 1;
            reportCounty.Font.Name = "Segoe UI";
            reportCounty.Font.Size = 9.75f;
            Field pageCounty = (Field)header.Fields.Add(reportCounty);

            // The label is right-aligned and ends 10 left of center, and its value starts 10 right
            // of center, so each pair reads across the middle. The date row uses the same split.
            Field reportModule1 = new Field();
            reportModule1.Name = "Text6";
            reportModule1.Text = "Report Module:";
            reportModule1.Left = ToTwips(0);
            reportModule1.Top = 2195;
            reportModule1.Width = layout.Width / 2 - 10;
            reportModule1.Height = 240;
            reportModule1.Align = FieldAlignEnum.RightTop;
            reportModule1.BackColor = Color.White;
            reportModule1.Font.Name = "Segoe UI";
            reportModule1.Font.Size = 8.25f;
            reportModule1.Font.Bold = true;
            Field pageModule1 = (Field)header.Fields.Add(reportModule1);

            Field reportModule2 = new Field();
            reportModule2.Name = "Text7";
            reportModule2.Text = ModuleName + " Management Analysis";
            reportModule2.Left = layout.Width / 2 + 10;
            reportModule2.Top = 2195;
            reportModule2.Width = layout.Width / 2;
            reportModule2.Height = 240;
            reportModule2.BackColor = Color.White;
            reportModule2.Font.Name = "Segoe UI";
            reportModule2.Font.Size = 8.25f;
            Field pageModule2 = (Field)header.Fields.Add(reportModule2);

            Field reportAnalysisRun1 = new Field();
            reportAnalysisRun1.Name = "Text20";
            reportAnalysisRun1.Text = "Today's Date: ";
            reportAnalysisRun1.Left = ToTwips(0);
            reportAnalysisRun1.Top = 2555;
            reportAnalysisRun1.Width = layout.Width / 2 - 10;
            reportAnalysisRun1.Height = 240;
            reportAnalysisRun1.Align = FieldAlignEnum.RightTop;
            reportAnalysisRun1.BackColor = Color.White;
            reportAnalysisRun1.Font.Name = "Segoe UI";
            reportAnalysisRun1.Font.Size = 8.25f;
            reportAnalysisRun1.Font.Bold = true;
            Field pageAnalysisRun1 = (Field)header.Fields.Add(reportAnalysisRun1);

            Field reportAnalysisRun2 = new Field();
            reportAnalysisRun2.Name = "Field19";
            // Calculated "= Date()" with the "Long Date" format prints the run date.
            reportAnalysisRun2.Text = "= Date()";
            reportAnalysisRun2.Left = layout.Width / 2 + 10;
            reportAnalysisRun2.Top = 2555;
            reportAnalysisRun2.Width = layout.Width / 2;
            reportAnalysisRun2.Height = 240;
            reportAnalysisRun2.Align = FieldAlignEnum.LeftTop;
            reportAnalysisRun2.BackColor = Color.White;
            reportAnalysisRun2.Font.Name = "Segoe UI";
            reportAnalysisRun2.Font.Size = 8.25f;
            reportAnalysisRun2.Format = "Long Date";
            reportAnalysisRun2.Calculated = true;
            Field pageAnalysisRun2 = (Field)header.Fields.Add(reportAnalysisRun2);

            //Intial Y values for V3 fields
            double left = 2175;
            // Four filter blocks at left 2175, each 10080 wide and 1350 tall, at tops 2850, 4225,
            // 5610 and 7005. Each can grow to fit its filter subreport.
            double dimensionsWidth = 10080;
            double dimensionsHeight = 1350;
            double yInitialV3 = 2850;

            Field filter1 = new Field();
            filter1.Name = "FltCrit1";
            filter1.Text = "";
            filter1.Left = left;
            filter1.Top = yInitialV3;
            filter1.Width = dimensionsWidth;
            filter1.Height = dimensionsHeight;
            filter1.Align = FieldAlignEnum.LeftTop;
            filter1.BackColor = Color.Transparent;
            filter1.Font.Name = "Segoe UI";
            filter1.Font.Size = 9f;
            filter1.Calculated = true;
            filter1.Border = new Border(0, Color.Black, DashStyle.Solid);
            filter1.AutoHeight = AutoSizeBehavior.CanGrow;
            // Only this first block is built with the "Report Filter" title. The other three get
            // the separator header.
            filter1.Subreport = BuildFilterSubFlexReport(true);
            Field pageFilter1 = (Field)header.Fields.Add(filter1);

            yInitialV3 = 4225;
            Field filter2 = new Field();
            filter2.Name = "FltCrit2";
            filter2.Text = "";
            filter2.Left = left;
            filter2.Top = yInitialV3;
            filter2.Width = dimensionsWidth;
            filter2.Height = dimensionsHeight;
            filter2.BackColor = Color.Transparent;
            filter2.Font.Name = "Segoe UI";
            filter2.Font.Size = 9f;
            filter2.AutoHeight = AutoSizeBehavior.CanGrow;
            filter2.Border = new Border(0, Color.Black, DashStyle.Solid);
            filter2.Calculated = true;
            filter2.Subreport = BuildFilterSubFlexReport();
            Field pageFilter2 = (Field)header.Fields.Add(filter2);

            yInitialV3 = 5610;
            Field filter3 = new Field();
            filter3.Name = "FltCrit3";
            filter3.Text = "";
            filter3.Left = left;
            filter3.Top = yInitialV3;
            filter3.Width = dimensionsWidth;
            filter3.Height = dimensionsHeight;
            filter3.AutoHeight = AutoSizeBehavior.CanGrow;
            filter3.Border = new Border(0, Color.Black, DashStyle.Solid);
            filter3.BackColor = Color.Transparent;
            filter3.Font.Name = "Segoe UI";
            filter3.Font.Size = 9f;
            filter3.Calculated = true;
            filter3.Subreport = BuildFilterSubFlexReport();
            Field pageFilter3 = (Field)header.Fields.Add(filter3);

            yInitialV3 = 7005;
            Field filter4 = new Field();
            filter4.Name = "FltCrit4";
            filter4.Text = "";
            filter4.Left = left;
            filter4.Top = yInitialV3;
            filter4.Width = dimensionsWidth;
            filter4.Height = dimensionsHeight;
            filter4.AutoHeight = AutoSizeBehavior.CanGrow;
            filter4.Border = new Border(0, Color.Black, DashStyle.Solid);
            filter4.BackColor = Color.Transparent;
            filter4.Font.Name = "Segoe UI";
            filter4.Font.Size = 9f;
            filter4.Calculated = true;
            filter4.Subreport = BuildFilterSubFlexReport();
            Field pageFilter4 = (Field)header.Fields.Add(filter4);

            // Breaking after the cover sheet starts the page headers and detail rows on a new
            // page.
            header.ForcePageBreak = ForcePageBreakEnum.After;
        }
        #endregion

    }
}
