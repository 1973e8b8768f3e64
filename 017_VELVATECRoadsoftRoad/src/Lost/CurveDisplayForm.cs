using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1Chart;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road.Curve
{
    /// <summary>
    /// The deterioration curve window of a segment: the ratings of its current surface subtype in its history,
    /// its curve fitted through those used in the curve, and the subtype's default curve, drawn as the rating
    /// cleanup window draws a segment's curve. The user may take ratings out of the curve or put them back; on
    /// OK the choices are stored and the segment's BRATETOR rebuilt, as that window stores them.
    /// </summary>
    public class CurveDisplayForm : RSLDCBaseForm
    {
        private readonly ViewManager _ViewManager;
        private readonly Segment _Segment;
        private readonly C1Chart _Chart;
        private readonly DataGridView _Grid;
        private DataTable _History;

        private CurveDisplayForm(ViewManager viewManager, Segment segment)
        {
            _ViewManager = viewManager;
            _Segment = segment;
            Text = "Deterioration Curve";
            Size = new Size(900, 650);
            StartPosition = FormStartPosition.CenterParent;

            _Chart = new C1Chart { Dock = DockStyle.Fill, Font = new Font("Segoe UI", 10F) };
            _Grid = new DataGridView
            {
                Dock = DockStyle.Bottom,
                Height = 180,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_Chart);
            Controls.Add(_Grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;

            _Grid.CurrentCellDirtyStateChanged += (o, e) =>
            {
                if (_Grid.IsCurrentCellDirty)
                    _Grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            _Grid.CellValueChanged += (o, e) =>
            {
                try { DrawCurve(); }
                catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
            };
            Load += (o, e) =>
            {
                try
                {
                    LoadHistory();
                    DrawCurve();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            };
        }

        /// <summary>Shows the segment's deterioration curve; true when the user changed which ratings the curve uses.</summary>
        public static bool DeteriorationCurve(ViewManager viewManager, Segment segment)
        {
            using (var form = new CurveDisplayForm(viewManager, segment))
            {
                if (form.ShowDialog(viewManager?.HostingForm) != DialogResult.OK || form._History == null)
                    return false;
                return form.SaveChanges();
            }
        }

        /// <summary>
        /// The segment's ratings, newest first, of the run of its history on its current subtype (as the rating
        /// cleanup window takes them), with each treatment's description.
        /// </summary>
        private void LoadHistory()
        {
            var table = new DataTable();
            table.Columns.Add("HistID", typeof(int));
            table.Columns.Add("RatingDate", typeof(DateTime));
            table.Columns.Add("SurfaceType", typeof(short));
            table.Columns.Add("Treatment", typeof(string));
            table.Columns.Add("Rating", typeof(int));
            table.Columns.Add("UseInCurve", typeof(bool));
            table.Columns.Add("SegmentID", typeof(int));
            var treatments = new Dictionary<int, string>();
            using (DataTable history = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                @"SELECT SegmentID, ID, RSMDate, SurfaceSubType, Rating, Treatment, IncludeInCurve
                  FROM ROAD_History hist WHERE (SegmentID=@SegmentID AND Rating>0) ORDER BY RSMDate DESC", 500, "@SegmentID", _Segment.ID))
            {
                foreach (DataRow row in history.Rows)
                {
                    int code = Convert.ToInt32(row["Treatment"]);
                    string treatment;
                    if (code == 0)
                        treatment = string.Empty;
                    else if (!treatments.TryGetValue(code, out treatment))
                    {
                        using (DataTable description = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_GetTreatments", "@TreatmentID", code))
                            treatment = description.Rows.Count > 0 ? description.Rows[0]["Description"].ToSafeString() : string.Empty;
                        treatments[code] = treatment;
                    }
                    table.Rows.Add(row["ID"], row["RSMDate"], Convert.ToInt16(row["SurfaceSubType"]), treatment, Convert.ToInt32(row["Rating"]), Convert.ToBoolean(row["IncludeInCurve"]), _Segment.ID);
                }
            }
            short subType = (short)_Segment.SurfaceSubtype.ID;
            foreach (DataRow row in table.AsEnumerable().TakeWhile(r => r.Field<short>("SurfaceType") != subType).ToList())
                row.Delete();
            table.AcceptChanges();
            foreach (DataRow row in table.AsEnumerable().SkipWhile(r => r.Field<short>("SurfaceType") == subType).ToList())
                row.Delete();
            table.AcceptChanges();
            table.Columns["HistID"].ColumnMapping = MappingType.Hidden;
            _History = table;

            _Grid.DataSource = _History;
            foreach (string hidden in new[] { "HistID", "SurfaceType", "SegmentID" })
                _Grid.Columns[hidden].Visible = false;
            // Only a user with full rights in the road module changes the ratings used (as the curve settings form checks).
            bool canWrite = CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road] == DALRINOR.Roadsoft.Shared.PCL.ModulePermissions.Full;
            foreach (DataGridViewColumn column in _Grid.Columns)
                column.ReadOnly = column.Name != "UseInCurve" || !canWrite;
            _Grid.Columns["RatingDate"].HeaderText = "Date";
            _Grid.Columns["UseInCurve"].HeaderText = "Use in Curve";
        }

        /// <summary>Draws the ratings, the default curve and the fitted curve of each section of the history.</summary>
        private void DrawCurve()
        {
            _Chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
            _Chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
            _Chart.Header.Text = "Deterioration Curve for " + _Segment.DefaultAlias.FullName + ", Segment: " + _Segment.BMP + "-" + _Segment.EMP
                + "\n Surface Subtype: " + _Segment.SurfaceSubtype.Description;
            _Chart.Header.Compass = CompassEnum.North;
            _Chart.Legend.Compass = CompassEnum.South;
            _Chart.Legend.Visible = true;
            _Chart.ChartArea.AxisX.Text = "Year";
            _Chart.ChartArea.AxisY.Text = "Rating";
            if (!_History.AsEnumerable().Any(r => r.Field<bool>("UseInCurve")))
                return;

            Dictionary<int, CurveDisplayData> sections = BRATETOR.BuildCurve(_ViewManager, _History.Copy(), _Segment.SurfaceSubtype.ID, false);
            var ordered = sections.OrderBy(s => s.Key).Select(s => s.Value).ToList();
            AddSeries(_Chart, "Rating Points", ordered.SelectMany(s => s.Xyears).ToArray(), ordered.SelectMany(s => s.Ypoints).ToArray(), Color.Red, LinePatternEnum.None, SymbolShapeEnum.Dot);
            AddSeries(_Chart, "Default Curve", ordered.SelectMany(s => s.DefaultYears).ToArray(), ordered.SelectMany(s => s.DefaultRatings).ToArray(), Color.Black, LinePatternEnum.Dash, SymbolShapeEnum.None);
            foreach (CurveDisplayData section in ordered)
                AddSeries(_Chart, "Estimated Curve", section.DefaultYears, section.EstimatedRatings, Color.RoyalBlue, LinePatternEnum.Solid, SymbolShapeEnum.None);
        }

        /// <summary>Adds a series of the points to the chart's first group (none where a list is missing).</summary>
        internal static void AddSeries(C1Chart chart, string label, double[] xs, double[] ys, Color color, LinePatternEnum pattern, SymbolShapeEnum shape)
        {
            if (xs == null || ys == null)
                return;
            var series = new ChartDataSeries { Label = label };
            series.X.CopyDataIn(xs);
            series.Y.CopyDataIn(ys);
            series.LineStyle.Color = color;
            series.LineStyle.Pattern = pattern;
            series.SymbolStyle.Shape = shape;
            series.SymbolStyle.OutlineColor = color;
            chart.ChartGroups.Group0.ChartData.SeriesList.Add(series);
        }

        /// <summary>
        /// Stores which ratings the curve uses (dbo.ROAD_HistorySetInclude with the rows as XML) and rebuilds the
        /// segment's BRATETOR, or, with none used, runs the rating cleanup, as the rating cleanup window does;
        /// true when anything changed.
        /// </summary>
        private bool SaveChanges()
        {
            if (_History.GetChanges() == null)
                return false;
            var dataset = new DataSet("History");
            _History.TableName = "Includes";
            _History.Columns["HistID"].ColumnMapping = MappingType.Element;
            dataset.Tables.Add(_History);
            var xml = new XmlDocument();
            xml.LoadXml(dataset.GetXml());
            DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_HistorySetInclude", 600, "@includes", xml.OuterXml);
            dataset.Tables.Remove(_History);
            if (_History.AsEnumerable().Any(r => r.Field<bool>("UseInCurve")))
                BRATETOR.RebuildBRATETOR_Segment(_ViewManager, _Segment.ID);
            else
                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_BRATETOR_Rating_UpdateCleanup", 600);
            return true;
        }
    }
}
