/*
 * Builds a report of a single shape record of type TShape. Labels, values, unit columns and memo
 * fields are laid out in a three-column grid. Each matching sub-entity report is embedded as a
 * sub-report filtered to that record, and the matching data set is built from the record's ID. The
 * field lists, query groups and sub-report key are produced together by the DB set on first use
 * and then cached; each member that reads them calls InitializeDetailFieldsAndQuery first.
 * ConfigureReportDetails stores the Graphics that the layout helpers measure text with, so it must
 * run before them.
 */
namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    using C1.Report;
    using C1.Win.FlexReport;

    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Roadsoft.Shared.PCL;
    using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
    using DALRINOR.Roadsoft.Shared.PCL.Reports;
    using DALRINOR.Roadsoft.Shared.PCL.Reports.Helpers;

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;

    using DALRINOR.Common.Extensions;

    using VELVATEC.Roadsoft.Core.Reports;
    using ReportInfo = VELVATEC.Roadsoft.Core.Reports.ReportInfo;

    /// <summary>
    /// Report assembler for one TShape record; the record is chosen by ID in
    /// GeneratePrintScreenReportDataSet rather than by a filter.
    /// </summary>
    internal class PrintScreenReport<TShape> : ReportAssembler
        where TShape : class, IMirrorableShapeEntity, new()
    {
        /// <summary>
        /// Source of the print-screen field list, the query groups and the shape layer's linear
        /// reference type.
        /// </summary>
        private readonly RoadsoftShapeDBSet<TShape> _DBSet;

        /// <summary>
        /// Candidate sub-entity reports, matched to sub-report host fields by comparing ReportID
        /// with SubReportID.
        /// </summary>
        private readonly List<ISubEntityReport> _PrintScreenSubReports;

        /// <summary>
        /// Cast from the module settings in the constructor; the explicit cast throws
        /// InvalidCastException if the module holds another settings type.
        /// </summary>
        private readonly EntityMirrorReportFormSettings _ReportFormSettings;

        /// <summary>
        /// Null until ConfigureReportDetails runs; AddNameField and LayoutReportDetailFields
        /// measure strings with it.
        /// </summary>
        private Graphics _CreationGraphics;

        /// <summary>
        /// Location fields, laid out above the divider line; filled together with the query groups
        /// and detail fields.
        /// </summary>
        private List<ReportDetailField> _LocationDetailFields;

        /// <summary>
        /// Cached display name of TShape, computed on the first read of ModuleName.
        /// </summary>
        private String _ModuleName;

        /// <summary>
        /// One SQL batch per group; Query joins them, and GeneratePrintScreenReportDataSet passes
        /// their count.
        /// </summary>
        private List<String> _QueryGroups;

        private List<ReportDetailField> _ReportDetailFields;

        /// <summary>
        /// Holds the entity ID column used to filter sub-reports; it stays null until
        /// InitializeDetailFieldsAndQuery has run.
        /// </summary>
        private SubReportQueryKey _SubReportQueryKey;

        public PrintScreenReport(
            RoadsoftShapeDBSet<TShape> dbSet,
            EntityMirrorModuleSettings reportFormSettings,
            List<ISubEntityReport> printScreenSubReports) : base(reportFormSettings, dbSet)
        {
            // ReportFields is left empty because this report places its content through
            // ReportDetailFields instead.
            ReportFields = new List<ReportField>();
            ShowInReportEngine = false;
            HasReportHeader = false;
            TargetType = typeof(TShape);
            FieldViewSettings = reportFormSettings.ModulePropertyGridAssetFieldViewSettings;

            this._DBSet = dbSet;
            this._PrintScreenSubReports = printScreenSubReports;
            // The explicit cast throws InvalidCastException when the module's ReportFormSettings
            // is not an EntityMirrorReportFormSettings.
            this._ReportFormSettings =
                (EntityMirrorReportFormSettings)reportFormSettings.ReportFormSettings;
#pragma warning disable 618
            // The warning suppression covers only this obsolete-marked call; the report ID is
            // built for the print-screen family with both extra parts null.
            var reportID = DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.RoadsoftShapeDBSetReportExtensions.BuildReportID(
                ReportFamily.PrintScreenReport,
                (String)null,
                (String)null);
#pragma warning restore 618

            // The entity type's display name is reused as the description, the category text and
            // the last name argument of ReportInfo.
            var entityName = dbSet.EntityInitializer.Type.DisplayName();

            // The title reads "<display name> Print Screen Report"; for a type shown as "Sign",
            // the title would be "Sign Print Screen Report".
            var reportInfo = new ReportInfo(
                reportID,
                dbSet.EntityInitializer.Type.DisplayName() + " Print Screen Report",
                entityName,
                "Print Screen Report for " + entityName,
                entityName,
                true,
                false,
                "",
                "",
                "",
                dbSet.RoadsoftLayerType);

            this.ReportInfo = reportInfo;
        }

        /// <summary>
        /// Returns the full SQL text, which is the query groups joined by a blank line, so groups
        /// "A" and "B" give "A\n\nB".
        /// </summary>
        public override string Query
        {
            get
            {
                InitializeDetailFieldsAndQuery();

                // Aggregate without a seed throws InvalidOperationException when the list is
                // empty, so at least one query group is required.
                var query = this._QueryGroups.Aggregate(
                    (i, j) =>
                        {
                            return i + "\n\n" + j;
                        });

                return query;
            }
        }

        /// <summary>
        /// Exposes the cached groups. GeneratePrintScreenReportDataSet uses their count to tell the
        /// data layer how many batches Query holds.
        /// </summary>
        public List<string> QueryGroups
        {
            get
            {
                InitializeDetailFieldsAndQuery();
                return this._QueryGroups;
            }
        }

        /// <summary>
        /// Every read makes sure the fields are built; the same cached list is returned afterwards.
        /// </summary>
        public override IEnumerable<ReportDetailField> ReportDetailFields
        {
            get
            {
                InitializeDetailFieldsAndQuery();

                return
                    this._ReportDetailFields;
            }
        }

        public override IEnumerable<ReportField> ReportFields { get; }

        protected override string ModuleName
        {
            get
            {
                // The ??= pattern computes the display name only once and returns the cached value
                // after that.
                return this._ModuleName ?? (this._ModuleName = typeof(TShape).DisplayName());
            }
        }

        /// <summary>
        /// This property does not trigger initialization; it returns null until Query, QueryGroups
        /// or ReportDetailFields has been read, or until ConfigureReportDetails has run.
        /// </summary>
        public override SubReportQueryKey SubReportQueryKey
        {
            get
            {
                return this._SubReportQueryKey;
            }
        }

        /// <summary>
        /// Adds a bold, right-bottom aligned label box to the detail section and returns the
        /// instance the section keeps.
        /// </summary>
        private TextField AddNameField(
            ReportDetailField field,
            Section pageDetail,
            ReportSettings reportSettings,
            PointF insertPosition,
            SizeF size,
            Font labelFont)
        {
            // TrimEnd plus ":" leaves exactly one trailing colon, so "Length" and "Length::" both
            // become "Length:".
            var val = field.Name.TrimEnd(':') + ":";
            // The width is measured with the stored Graphics, converted with ToTwips and compared
            // with the box width; a label too wide for its box falls back to the abbreviation.
            var valSize = this._CreationGraphics.MeasureString(val, labelFont);
            if (ReportAssembler.ToTwips(valSize.Width) > size.Width)
            {
                // too long use the abbreviation
                val = field.FieldNameAbbreviation.TrimEnd(':') + ":";
            }

            var txt = new TextField(val, val, insertPosition.X, insertPosition.Y, size.Width, size.Height);

            // The returned field is the one that is styled, because Fields.Add hands back the
            // instance the section holds.
            txt = (TextField)pageDetail.Fields.Add(txt);
            txt.Font.Bold = reportSettings.DetailFieldHeader.Bold;
            txt.Font.Size = reportSettings.DetailFieldHeader.Size;
            txt.Font.Name = reportSettings.DetailFieldHeader.FontName;
            txt.Align = FieldAlignEnum.RightBottom;
            return txt;
        }

        /// <summary>
        /// Adds a calculated value box whose text is an expression over the record's column, and
        /// returns the added field.
        /// </summary>
        private Field AddValueField(
            ReportDetailField field,
            Section pageDetail,
            ReportSettings reportSettings,
            PointF insertPosition,
            SizeF size)
        {
            var fld = new Field();

            // The "txt" prefix plus the column name gives each value box a name; the measure-point
            // boxes hidden later in sub-reports follow the same pattern.
            fld.Name = "txt" + field.FieldColumnName;
            // With Calculated set below, the column name is evaluated as an expression, so the box
            // shows the column's value and not its name.
            fld.Text = field.FieldColumnName;
            fld.Top = insertPosition.Y;
            fld.Left = insertPosition.X;
            fld.Width = size.Width;
            fld.Height = size.Height;
            // create and add label it holds the field content
            fld = (Field)pageDetail.Fields.Add(fld);

            fld.Font.Bold = reportSettings.DetailFieldValue.Bold;
            fld.Font.Size = reportSettings.DetailFieldValue.Size;
            fld.Font.Name = reportSettings.DetailFieldValue.FontName;
            fld.Calculated = true;
            fld.Align = FieldAlignEnum.LeftMiddle;
            // For check boxes, the expression maps the text "True" to TrueString and anything else
            // to FalseString; for column Paved with "Yes"/"No" it reads iif(Paved="True",
            // "Yes","No").
            if (field.ViewType == ViewType.CheckBox)
            {
                fld.Text = "iif(" + field.FieldColumnName + "=\"True\", \"" + field.TrueString + "\",\""
                           + field.FalseString + "\")";
            }

            return fld;
        }

        /// <summary>
        /// Lays out the page header, the location fields, a divider line, the main fields and then
        /// one sub-report per matching host field, all in the report's layout units.
        /// </summary>
        protected override void ConfigureReportDetails(
            C1.Win.FlexReport.Layout layout,
            Section pageHeader,
            Section pageDetail,
            GroupCollection groups,
            Graphics creationGraphics,
            EntityMirrorReportFormSettings reportFormSettings,
            string reportID,
            ReportSettings reportSettings,
            ReportEngine engine,
            bool showGroups,
            bool showMemos,
            bool showPageHeader,
            double leftStartPosition = 0)
        {
            // Saved because building each sub-report replaces engine.Options; it is restored at
            // the end so the caller's engine settings are kept.
            var engineReportOptions = engine.Options;
            // Must be stored before any layout helper runs, since those helpers measure text with
            // it.
            this._CreationGraphics = creationGraphics;
            // work out the available drawing area
            var layoutWidth = layout.Width;

            // define the page header
            pageHeader.Visible = true;

            // heading
            var headingFontSetting = reportSettings.PageHeaderField;

            var headingFont = new Font(
                new FontFamily(headingFontSetting.FontName),
                headingFontSetting.Size,
                headingFontSetting.Bold ? FontStyle.Bold : FontStyle.Regular);

            // The heading sits at the top, 360 high, across the full layout width; its text is an
            // expression that the report evaluates.
            var hdr = new Field
            {
                Align = FieldAlignEnum.CenterBottom,
                Text = "Heading",
                Name = "Heading",
                Height = 360,
                Left = 0,
                Top = 0,
                Width = layoutWidth,
                Calculated = true,
                Font =
                    {
                        Name = headingFont.Name,
                        Size = headingFont.Size,
                        Bold = headingFont.Bold,
                        Italic = headingFont.Italic
                    }
            };

            pageHeader.Fields.Add(hdr);

            // The header grows by each box's height: 360 here and 285 for the sub-heading, 645 in
            // all.
            pageHeader.Height += 360;

            var subheadFontSetting = reportSettings.PageHeaderField;

            // sub-heading
            var subheadFont = new Font(
                new FontFamily(subheadFontSetting.FontName),
                subheadFontSetting.Size,
                subheadFontSetting.Bold ? FontStyle.Bold : FontStyle.Regular);
            // The sub-heading starts at 390, which leaves a 30 gap under the 360-high heading; it
            // takes its font from the heading font.
            var subhdr = new Field
            {
                Align = FieldAlignEnum.LeftTop,
                Text = "SubHeading",
                Name = "SubHeading",
                Height = 285,
                Left = 0,
                Top = 390,
                Width = layoutWidth,
                BackColor = Color.White,
                Font =
                    {
                        Name = headingFont.Name,
                        Size = headingFont.Size,
                        Bold = headingFont.Bold,
                        Italic = headingFont.Italic
                    },
                Calculated = true
            };

            pageHeader.Fields.Add(subhdr);
            pageHeader.Height += 285;

            // Starting detail height; the fields added later sit at their own positions in the
            // section.
            pageDetail.Height = 330;

            pageDetail.Visible = true;

            // Build the Label Font
            var labelFont =
                new Font(
                    new FontFamily(reportSettings.DetailFieldHeader.FontName),
                    reportSettings.DetailFieldHeader.Size,
                    FontStyle.Bold);

            var valueFont =
                new Font(
                    new FontFamily(reportSettings.DetailFieldValue.FontName),
                    reportSettings.DetailFieldValue.Size);

            // Layout starts 10 down from the top of the detail section; the ref calls below
            // advance this position.
            var insertPosition = new PointF(0.0f, 10);

            // The horizontal gap is converted with ToTwips, while the vertical gap of 5 is used as
            // it is.
            var spacing = new PointF(ReportAssembler.ToTwips(5), 5);

            // Three columns fit per row: with a width of 10800 each column is 3599, and the layout
            // wraps after the third field because 10797 + 3599 > 10800.
            var columnWidth = (float)layoutWidth / 3 - 1;

            // Determine the longest units string
            var longestUnit =
                ReportDetailFields.Where(rdf => rdf.IsUnitsField)
                    .ToList(); // this list used to get the longest unit value

            var valSize = new SizeF();
            // The field picked is the one whose LongestValue has the most characters; it is
            // measured in the value font. With no units fields the width stays 0.
            if (longestUnit.Any())
            {
                valSize = creationGraphics.MeasureString(
                    longestUnit.OrderBy(rdf => rdf.LongestValue.Length)
                        .Last()
                        .LongestValue,
                    valueFont);
            }

            var unitFieldWidth = ReportAssembler.ToTwips(valSize.Width);

            // Makes sure the location fields and the sub-report key exist before the first layout
            // pass and before the filter below reads them.
            InitializeDetailFieldsAndQuery();

            // First block: location fields, minus header/footer groups and group 3.
            LayoutReportDetailFields(
                _LocationDetailFields.Where(
                    rdf => rdf.GroupType != ReportDetailField.GroupTypes.HeaderAndFooter && rdf.GroupNumber != 3),
                ref insertPosition,
                spacing,
                columnWidth,
                (float)layoutWidth,
                unitFieldWidth,
                valueFont,
                labelFont,
                reportSettings,
                showMemos,
                pageDetail);

            // Starts a fresh row under the location block for the divider.
            insertPosition.X = 0;
            insertPosition.Y += 10 + spacing.Y;
            // The divider begins 300 from the left and is layoutWidth - 630 wide, so it ends 330
            // short of the right edge; it is drawn as a border of width 10.
            var txtLine = new TextField("hdrLine", "", insertPosition.X + 300, insertPosition.Y, layoutWidth - 630, 0);
            txtLine.Font.Size = reportSettings.HeaderLine.Size;
            txtLine.Border = new C1.Win.BeldaTor.Util.Border(
                10,
                Color.Black,
                ToDashStyle(reportSettings.HeaderLine.BorderStyle));

            txtLine = (TextField)pageDetail.Fields.Add(txtLine);

            // When units fields exist, the line box and the detail section take the height of the
            // longest units text measured in the line's font.
            if (longestUnit.Any())
            {
                var unitsSize = creationGraphics.MeasureString(
                    longestUnit.OrderBy(rdf => rdf.LongestValue.Length)
                        .Last()
                        .LongestValue,
                    new Font(txtLine.Font.Name, txtLine.Font.Size));
                txtLine.Height = unitsSize.Height;
                pageDetail.Height += unitsSize.Height;
            }
            
            insertPosition.Y += spacing.Y;

            // Second block: visible, displayed, non-sub-report fields of group 0 that are not
            // header/footer fields.
            LayoutReportDetailFields(ReportDetailFields.Where(rdf => (!rdf.IsSubReport && rdf.Visible && rdf.DisplayGroup && rdf.GroupNumber == 0 && rdf.GroupType != ReportDetailField.GroupTypes.HeaderAndFooter)),
                ref insertPosition,
                spacing,
                columnWidth,
                (float)layoutWidth,
                unitFieldWidth,
                valueFont,
                labelFont,
                reportSettings,
                showMemos,
                pageDetail);

            var contentWidth = (float)layoutWidth;

            var subReportFieldHorizontalMargin = ReportAssembler.ToTwips(5);

            var subReportFieldVerticalMargin = ReportAssembler.ToTwips(5);

            // This default is replaced by each built sub-report's height, which is then used to
            // advance to the next row.
            var subReportFieldHeight = 300f;

            var subReportFields = new List<SubreportField>();

            foreach (var hostField in ReportDetailFields.Where(rdf => rdf.IsSubReport))
            {
                var subReport =
                    (ReportAssembler)
                    _PrintScreenSubReports.FirstOrDefault(
                        subEntityReport => subEntityReport.ReportID == hostField.SubReportID);
                // A host field whose SubReportID matches no supplied report is skipped, so no box
                // is added for it.
                if (subReport != null)
                {
                    var subreportField = new SubreportField();
                    subReportFields.Add(subreportField);
                    subreportField.Name = hostField.FieldName;
                    subreportField.Left = insertPosition.X;
                    subreportField.Top = insertPosition.Y;
                    subreportField.Width = contentWidth;
                    subreportField.Height = subReportFieldHeight;
                    subreportField = (SubreportField)pageDetail.Fields.Add(subreportField);
                    // The box can grow or shrink to fit the rows the sub-report renders.
                    subreportField.AutoHeight = AutoSizeBehavior.CanGrowAndShrink;

                    subreportField.Border =
                        new C1.Win.BeldaTor.Util.Border(0, Color.Black, C1.Win.BeldaTor.Util.DashStyle.Solid);
                    subreportField.MarginLeft = subReportFieldHorizontalMargin;
                    subreportField.MarginRight = subReportFieldHorizontalMargin;
                    subreportField.MarginTop = subReportFieldVerticalMargin;
                    subreportField.MarginBottom = subReportFieldVerticalMargin;
                    subreportField.BackColor = Color.Transparent;

                    // Create a filter to filter the sub-report based upon the master record
                    subreportField.SubreportFilter =
                        " \"[" + subReport.SubReportQueryKey.EntityIDColumnName
                        + "] = '\" & [" + this.SubReportQueryKey.EntityIDColumnName + "] & \"'\" ";
                    subreportField.SubreportFilter.Expression =
                        " \"[" + subReport.SubReportQueryKey.EntityIDColumnName
                        + "] = '\" & [" + this.SubReportQueryKey.EntityIDColumnName + "] & \"'\" ";
                    // Marks the filter as an expression so it is evaluated for each master row
                    // rather than used as literal text.
                    subreportField.SubreportFilter.IsExpression = true;

                    var subreport = new C1FlexReport();
                    var subReportEngineOptions = new ReportEngineOptions(
                        hostField.SubReportID,
                        subReport.ReportInfo.Title,
                        false,
                        hostField.SubReportID,
                        false,
                        false);
                    // The shared engine is pointed at this sub-report's options before it builds
                    // into the new report; the caller's options are restored at the end.
                    engine.Options = subReportEngineOptions;
                    engine.BuildReport(
                        subreport,
                        null,
                        creationGraphics);
                    // Groups the sub-report on its ID column without sorting, which creates the
                    // GroupHeader1 section used below.
                    var group = subreport.Groups.Add(
                        "Group1",
                        "ID",
                        SortEnum.NoSort);

                    var subreportFieldHeaderHeight =
                        subreport.Sections[SectionTypeEnum.PageHeader].Height;
                    var subreportFieldDetailHeight =
                        subreport.Sections[SectionTypeEnum.Detail].Height;
                    group.SectionHeader.Height = subreportFieldHeaderHeight;
                    // The box height is the sub-report's page-header height plus one detail row.
                    subreportField.Height = subreportFieldHeaderHeight + subreportFieldDetailHeight;

                    subReportFieldHeight = (float)subreportField.Height;

                    // Clears GroupHeader1, then copies every page-header field into it, so that
                    // the headings print in the group header.
                    foreach (
                        FieldBase item in
                        subreport.Sections[SectionTypeEnum.GroupHeader1].Fields)
                    {
                        subreport.Sections[SectionTypeEnum.GroupHeader1].Fields.Remove(item);
                    }

                    foreach (
                        FieldBase item in
                        subreport.Sections[SectionTypeEnum.PageHeader].Fields)
                    {
                        subreport.Sections[SectionTypeEnum.GroupHeader1].Fields.Add(item);
                    }

                    var subreportDetailHeight =
                        subreport.Sections[SectionTypeEnum.Detail].Height;
                    subreport.Sections[SectionTypeEnum.GroupHeader1].Visible = true;

                    // Shape layers with no point measure hide the "MP" column heading and
                    // whichever detail measure-point box exists; Point and MolePoint keep them.
                    // Any other type throws ArgumentOutOfRangeException.
                    switch (this._DBSet.ShapeLayer.LinearReferenceType)
                    {
                        case LinearReferenceType.None:
                        case LinearReferenceType.DistanceFromError:
                        case LinearReferenceType.Link:
                            // hide the offset field
                            subreport.Sections[SectionTypeEnum.GroupHeader1]
                                .Fields["MP"].Visible = false;

                            // hide the redundant offset fields (Record Superclass, and various aggregation reports)
                            if (subreport.Sections[SectionTypeEnum.Detail]
                                        .Fields.Contains("txtMeasurePoint"))
                            {
                                subreport
                                    .Sections[SectionTypeEnum.Detail].Fields["txtMeasurePoint"]
                                    .Visible = false;
                            }
                            else if (subreport
                                     .Sections[SectionTypeEnum.Detail].Fields
                                     .Contains("txtMP"))
                            {
                                subreport
                                    .Sections[SectionTypeEnum.Detail]
                                    .Fields["txtMP"].Visible = false;
                            }

                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                        case LinearReferenceType.Point:
                        case LinearReferenceType.MolePoint:
                            break;
                    }

                    ((Field)subreport.Sections[SectionTypeEnum.GroupHeader1]
                        .Fields["Heading"]).Value =
                        ((Field)subreport.Sections[SectionTypeEnum.GroupHeader1]
                            .Fields["Heading"]).Value.ToString().Replace("filtered", "selected");

                    subreportField.Subreport = subreport;

                    // determine location for the next sub-report
                    insertPosition.X += contentWidth;
                    if (insertPosition.X + contentWidth > layoutWidth)
                    {
                        insertPosition.X = 0;
                        insertPosition.Y += subReportFieldHeight + subReportFieldVerticalMargin;
                    }
                }
            }

            // When three or more sub-reports were added, the first starts a new page.
            if (subReportFields.Count >= 3)
            {
                subReportFields.First().ForcePageBreak = ForcePageBreakEnum.Before;
            }

            // Restores the options saved at the start.
            engine.Options = engineReportOptions;
        }

        /// <summary>
        /// Runs the print-screen batches for one record ID with the filtered flag set to 0, then
        /// adds the sub-reports' data.
        /// </summary>
        public DataSet GeneratePrintScreenReportDataSet(SqlConnection connection, int id)
        {
            var dataSet = DALUtils.Inline.GetDataSet(connection, this.Query, (byte)this.QueryGroups.Count, "@ID", id, "@IsFiltered", 0);

            var resultDataSet = new DataSet();

            // Result tables come in pairs: the even table's first row carries a TableName value,
            // and the odd table holds the data and is renamed to it; four tables give two named
            // tables.
            for (int i = 0; i < dataSet.Tables.Count; i += 2)
            {
                dataSet.Tables[i + 1].TableName = dataSet.Tables[i].Rows[0]["TableName"].ToString();
                // Copy is needed because a DataTable can belong to only one DataSet; adding the
                // original would throw.
                resultDataSet.Tables.Add(dataSet.Tables[i + 1].Copy());
            }

            foreach (var hostField in this.ReportDetailFields.Where(rdf => rdf.IsSubReport))
            {
                var subReport =
                    (ReportAssembler)
                    this._PrintScreenSubReports.FirstOrDefault(
                        subEntityReport => subEntityReport.ReportID == hostField.SubReportID);
                // Each entry of the matched report's SubReports produces an unfiltered data set.
                foreach (var subReportItem in subReport.SubReports)
                {
                    var relationshipResolver = subReportItem.Key;

                    var queriedSubReportDataset = subReportItem.Value.GenerateReportDataSet(connection, false);

                    // The first table is named after the foreign initializer's table key.
                    queriedSubReportDataset.Tables[0].TableName = relationshipResolver.ForeignInitializer.TableKey;

                    resultDataSet.Tables.Add(queriedSubReportDataset.Tables[0].Copy());


                    // Any further tables are added under the names they already have.
                    for (int i = 1; i < queriedSubReportDataset.Tables.Count; i++)
                    {
                        resultDataSet.Tables.Add(queriedSubReportDataset.Tables[i].Copy());
                    }
                }
            }

            return resultDataSet;
        }

        /// <summary>
        /// Without a record ID this report cannot run; use GeneratePrintScreenReportDataSet
        /// instead.
        /// </summary>
        public override DataSet GenerateReportDataSet(SqlConnection connection, bool isFiltered)
        {
            throw new NotImplementedException("The print screen report requires an ID");
        }

        private void InitializeDetailFieldsAndQuery()
        {
            // Rebuilds the field lists, query groups and key all together whenever any one of them
            // is missing, so they always come from the same call.
            if (this._QueryGroups == null || this._ReportDetailFields == null || this._LocationDetailFields == null)
            {
                this._LocationDetailFields = new List<ReportDetailField>();

                this._ReportDetailFields = this._DBSet.BuildReportPrintScreenFields(
                    this._PrintScreenSubReports,
                    out this._QueryGroups,
                    out this._LocationDetailFields,
                    out this._SubReportQueryKey);
            }
        }

        /// <summary>
        /// Places fields left to right, three per row, with the label in the left half of a column
        /// and the value in the right half; memo fields follow at full width. It advances
        /// insertPosition for the caller.
        /// </summary>
        private void LayoutReportDetailFields(
            IEnumerable<ReportDetailField> fields,
            ref PointF insertPosition,
            PointF spacing,
            float columnWidth,
            float layoutWidth,
            double unitFieldWidth,
            Font valueFont,
            Font labelFont,
            ReportSettings reportSettings,
            bool showMemos,
            Section pageDetail)
        {
            float maxHeight = 0;
            float maxWidth = 0;

            // Fields are placed in order of Index; units fields are skipped here because they are
            // drawn beside the field that owns them.
            foreach (var field in fields.OrderBy(rdf => rdf.Index))
            {
                if (!field.IsUnitsField && field.ViewType != ViewType.Memo)
                {
                    double unitsFieldLeftMargin = 0;

                    // The 5-unit gap before a units box applies only when this field has units
                    // columns.
                    if (field.HasUnitsColumn)
                    {
                        unitsFieldLeftMargin = ReportAssembler.ToTwips(5);
                    }

                    var valSize = this._CreationGraphics.MeasureString(
                        field.LongestValue,
                        valueFont);

                    var labSize = this._CreationGraphics.MeasureString(
                        field.FieldName,
                        labelFont);

                    // The row height is the taller of the measured value and label; the value box
                    // is as wide as the longest value.
                    maxHeight = ReportAssembler.ToTwips(Math.Max(valSize.Height, labSize.Height));
                    maxWidth = ReportAssembler.ToTwips(valSize.Width);

                    var nameField = AddNameField(
                        field,
                        pageDetail,
                        reportSettings,
                        insertPosition,
                        new SizeF(columnWidth / 2 - spacing.X, maxHeight),
                        labelFont);

                    var valueField = AddValueField(
                        field,
                        pageDetail,
                        reportSettings,
                        new PointF(insertPosition.X + columnWidth / 2, insertPosition.Y),
                        new SizeF(maxWidth, maxHeight));

                    if (!field.FieldFormat.IsNullOrEmpty())
                    {
                        valueField.Format = field.FieldFormat;
                    }

                    // Writes the label box's position and size to the trace listeners.
                    Trace.WriteLine(
                        String.Format(
                            "Detail Field Label Dimensions: ({0}, {1}, {2}, {3})",
                            nameField.Left,
                            nameField.Top,
                            nameField.Width,
                            nameField.Height));

                    // create unit fields as necessary
                    if (field.HasUnitsColumn)
                    {
                        // Only units fields present in this same field set are found, and each one
                        // sits right after the value box.
                        foreach (
                            var unittedField in
                                fields.Where(rdf => field.UnitColumns.Contains(rdf.FieldColumnName)))
                        {
                            var unitField = new Field();
                            unitField.Text = unittedField.FieldColumnName;
                            unitField.Name = "txt" + unittedField.FieldColumnName;
                            unitField.Top = insertPosition.Y;
                            unitField.Left = insertPosition.X + columnWidth / 2 + maxWidth + unitsFieldLeftMargin;
                            unitField.Width = unitFieldWidth;
                            unitField.Height = maxHeight;
                            unitField.Font.Size = reportSettings.DetailFieldValue.Size;
                            unitField.Font.Name = reportSettings.DetailFieldValue.FontName;
                            unitField.Calculated = true;
                            unitField.Align = FieldAlignEnum.LeftMiddle;
                            unitField = (Field)pageDetail.Fields.Add(unitField);
                        }
                    }

                    insertPosition.X = insertPosition.X + columnWidth;

                    // Wraps to a new row once the next column would pass the layout width; the row
                    // advances by the current field's height.
                    if (insertPosition.X + columnWidth > layoutWidth)
                    {
                        insertPosition.X = 0;
                        insertPosition.Y = insertPosition.Y + maxHeight + spacing.Y;
                    }
                }
            }

            // After the grid, moves to a new row using the last placed field's height.
            var margin = ReportAssembler.ToTwips(5);
            insertPosition.X = 0;
            insertPosition.Y = insertPosition.Y + maxHeight + spacing.Y;

            // Memo fields are placed only when showMemos is set, each as a left-aligned full-width
            // label with a bordered value under it.
            if (showMemos)
            {
                foreach (var field in fields.Where(rdf => rdf.ViewType == ViewType.Memo))
                {
                    var labSize = this._CreationGraphics.MeasureString(field.FieldName, labelFont);
                    maxHeight = ReportAssembler.ToTwips(labSize.Height);
                    var nameField = AddNameField(
                        field,
                        pageDetail,
                        reportSettings,
                        insertPosition,
                        new SizeF(layoutWidth, maxHeight),
                        labelFont);

                    nameField.Align = FieldAlignEnum.LeftMiddle;

                    insertPosition.Y = insertPosition.Y + maxHeight + spacing.Y;

                    var valSize = this._CreationGraphics.MeasureString(
                        field.LongestValue,
                        valueFont);
                    maxHeight = ReportAssembler.ToTwips(labSize.Height);

                    var valueField = AddValueField(field, pageDetail, reportSettings, insertPosition, new SizeF(layoutWidth, maxHeight));

                    // The memo value starts one label line high, grows with its text and wraps
                    // words; it has a border of width 10 and a 5-unit margin on each side.
                    valueField.AutoHeight = AutoSizeBehavior.CanGrow;
                    valueField.WordWrap = true;
                    valueField.Border = new C1.Win.BeldaTor.Util.Border(10, Color.Black, C1.Win.BeldaTor.Util.DashStyle.Solid);
                    valueField.MarginLeft = margin;
                    valueField.MarginRight = margin;
                    valueField.MarginTop = margin;
                    valueField.MarginBottom = margin;

                    // The next memo starts below the value box's starting height plus spacing.
                    insertPosition.Y = insertPosition.Y + maxHeight + spacing.Y;
                }
            }
        }
    }
}
