using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road.Curve
{
    /// <summary>
    /// The deterioration curve definition window of the pavement management menu: a curve's name, critical
    /// distress point and model, and its detail (the years a road stays at each rating and the maintenance
    /// cost there), with the rating map the detail makes and the curves fitted through it
    /// (<see cref="CurveFunctions"/>). Curves are loaded, saved and deleted through the saved curve dialog and
    /// the road OM; a new one starts from the default curve. With the history button shown, the years at each
    /// rating can be taken from the rating history of a filter's segments (the gathering dialog's suggestions).
    /// </summary>
    public class CurveDefinitionForm : RSLDCBaseForm
    {
        private readonly ViewManager _ViewManager;
        private readonly RoadModuleManager _RoadModuleManager;
        private OM.Curve _Curve;
        private DataTable _Detail;
        private bool _Filling;

        private readonly TextBox _NameTextBox = new TextBox { Width = 250 };
        private readonly NumericUpDown _CDPUpDown = new NumericUpDown { Minimum = 1, Maximum = 10, Width = 60 };
        private readonly ComboBox _ModelComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 330 };
        private readonly DataGridView _DetailGrid = new DataGridView { Dock = DockStyle.Left, Width = 300, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private readonly C1Chart _Chart = new C1Chart { Dock = DockStyle.Fill };

        private CurveDefinitionForm(ViewManager viewManager, RoadModuleManager roadModuleManager, bool curveFromHistoryVisible)
        {
            _ViewManager = viewManager;
            _RoadModuleManager = roadModuleManager;
            Text = "Deterioration Curve Definition";
            Size = new Size(1000, 650);
            StartPosition = FormStartPosition.CenterParent;

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            var loadButton = new Button { Text = "Load...", AutoSize = true };
            var saveButton = new Button { Text = "Save...", AutoSize = true };
            var deleteButton = new Button { Text = "Delete...", AutoSize = true };
            var historyButton = new Button { Text = "Curve from History...", AutoSize = true, Visible = curveFromHistoryVisible };
            var closeButton = new Button { Text = "Close", AutoSize = true, DialogResult = DialogResult.Cancel };
            top.Controls.AddRange(new Control[] { loadButton, saveButton, deleteButton, historyButton, closeButton });
            var settings = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            settings.Controls.AddRange(new Control[]
            {
                new System.Windows.Forms.Label { Text = "Name:", AutoSize = true, Margin = new Padding(3, 8, 0, 0) }, _NameTextBox,
                new System.Windows.Forms.Label { Text = "Critical Distress Point:", AutoSize = true, Margin = new Padding(3, 8, 0, 0) }, _CDPUpDown,
                new System.Windows.Forms.Label { Text = "Model:", AutoSize = true, Margin = new Padding(3, 8, 0, 0) }, _ModelComboBox
            });
            Controls.Add(_Chart);
            Controls.Add(_DetailGrid);
            Controls.Add(settings);
            Controls.Add(top);
            CancelButton = closeButton;

            _ModelComboBox.Items.Add("Suggested Model");
            foreach (NLCurve.Model model in Enum.GetValues(typeof(NLCurve.Model)).Cast<NLCurve.Model>().Where(m => m != NLCurve.Model.NoModel))
                _ModelComboBox.Items.Add(model.GetEnumDescription());

            loadButton.Click += (o, e) => Run(LoadCurve);
            saveButton.Click += (o, e) => Run(SaveCurve);
            deleteButton.Click += (o, e) => Run(DeleteCurve);
            historyButton.Click += (o, e) => Run(CurveFromHistory);
            _CDPUpDown.ValueChanged += (o, e) => Run(Refit);
            _ModelComboBox.SelectedIndexChanged += (o, e) => Run(Refit);
            _DetailGrid.CellValueChanged += (o, e) => Run(Refit);
            Load += (o, e) => Run(() => Show(OM.DAL.OMDAL.Curve.Load(CurveDAL.DEFAULT_CURVE_ID)));
        }

        /// <summary>Opens the curve definition window.</summary>
        public static void CurveDefinition(ViewManager viewManager, RoadModuleManager roadModuleManager, IModuleSettings strategySettings, bool curveFromHistoryVisible)
        {
            using (var form = new CurveDefinitionForm(viewManager, roadModuleManager, curveFromHistoryVisible))
            {
                form.ShowDialog(viewManager?.HostingForm);
            }
        }

        private void Run(System.Action action)
        {
            if (_Filling)
                return;
            try
            {
                action();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>Shows a curve: its name, critical distress point, model and detail, and fits it.</summary>
        private void Show(OM.Curve curve)
        {
            _Curve = curve;
            _Filling = true;
            try
            {
                _NameTextBox.Text = curve.Description;
                _CDPUpDown.Value = Math.Max(_CDPUpDown.Minimum, Math.Min(_CDPUpDown.Maximum, curve.CriticalDistressPoint));
                _ModelComboBox.SelectedIndex = curve.CurveModel < _ModelComboBox.Items.Count ? curve.CurveModel : 0;
                _Detail = (curve.CurveDetail ?? new OM.CurveDetail()).AsDataTable();
                _DetailGrid.DataSource = _Detail;
                _DetailGrid.Columns["Rating"].ReadOnly = true;
                _DetailGrid.Columns["Years"].HeaderText = "Years at Rating";
                _DetailGrid.Columns["MaintCost"].HeaderText = "Maint. Cost";
            }
            finally
            {
                _Filling = false;
            }
            Refit();
        }

        /// <summary>The detail as the grid holds it.</summary>
        private OM.CurveDetail Detail()
        {
            var detail = new OM.CurveDetail { CurveID = _Curve.ID };
            foreach (DataRow row in _Detail.Rows)
            {
                detail.Rating.Add(Convert.ToByte(row["Rating"]));
                detail.Years.Add(row.IsNull("Years") ? (byte)0 : Convert.ToByte(row["Years"]));
                detail.MaintCost.Add(row.IsNull("MaintCost") ? 0m : Convert.ToDecimal(row["MaintCost"]));
            }
            return detail;
        }

        /// <summary>
        /// Builds the rating map of the detail at the critical distress point and fits every model through it
        /// (from the start values the curve DAL gives a curve without fitted values: alpha 1, DSL the map's first BRATETOR, cDP' the critical distress point),
        /// then draws the map and the chosen (or suggested) model's curve.
        /// </summary>
        private void Refit()
        {
            if (_Curve == null)
                return;
            _Curve.CurveDetail = Detail();
            _Curve.CriticalDistressPoint = (short)_CDPUpDown.Value;
            _Curve.CurveModel = (byte)Math.Max(0, _ModelComboBox.SelectedIndex);
            _Curve.BRATETORRatingMap = CurveFunctions.BuildBRATETORRatingMap(_Curve.CurveDetail, _Curve.CriticalDistressPoint);
            _Chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
            _Chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
            _Chart.Header.Text = _NameTextBox.Text;
            _Chart.ChartArea.AxisX.Text = "Years";
            _Chart.ChartArea.AxisY.Text = "Rating";
            _Chart.Legend.Visible = true;
            if (_Curve.BRATETORRatingMap.Count == 0)
                return;
            _Curve.Alpha = 1;
            _Curve.DSL = _Curve.BRATETORRatingMap[0].BRATETOR;
            _Curve.CriticalDistressPointPrime = _Curve.CriticalDistressPoint;
            CurveFunctions.BuildFittedCurve(ref _Curve);

            int top = _Curve.BRATETORRatingMap[0].BRATETOR;
            double[] years = _Curve.BRATETORRatingMap.Select(p => (double)(top - p.BRATETOR)).ToArray();
            CurveDisplayForm.AddSeries(_Chart, "Years at Rating", years, _Curve.BRATETORRatingMap.Select(p => (double)p.Rating).ToArray(), Color.Red, LinePatternEnum.None, SymbolShapeEnum.Dot);
            int model = _Curve.CurveModel == 0 ? _Curve.SuggestedModel : _Curve.CurveModel;
            if (model > 0 && model <= _Curve.ModelCurves.Count)
                CurveDisplayForm.AddSeries(_Chart, ((NLCurve.Model)model).GetEnumDescription(), years, _Curve.ModelCurves[model - 1], Color.RoyalBlue, LinePatternEnum.Solid, SymbolShapeEnum.None);
        }

        private void LoadCurve()
        {
            using (var form = new SavedCurveForm(SavedCurveForm.SavedCurveFormMode.Load))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                    Show(OM.DAL.OMDAL.Curve.Load((short)form.CurveID));
            }
        }

        /// <summary>Saves the curve under the name the saved curve dialog gives (a new name makes a new curve).</summary>
        private void SaveCurve()
        {
            using (var form = new SavedCurveForm(SavedCurveForm.SavedCurveFormMode.Save, _Curve.ID, _NameTextBox.Text))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                Refit();
                _Curve.ID = (short)form.CurveID;
                _Curve.Description = form.CurveName;
                OM.DAL.OMDAL.Curve.Save(_Curve);
                _NameTextBox.Text = _Curve.Description;
            }
        }

        private void DeleteCurve()
        {
            using (var form = new SavedCurveForm(SavedCurveForm.SavedCurveFormMode.Delete))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                OM.DAL.OMDAL.Curve.Delete((short)form.CurveID);
                if (form.CurveID == _Curve.ID)
                    Show(OM.DAL.OMDAL.Curve.Load(CurveDAL.DEFAULT_CURVE_ID));
            }
        }

        /// <summary>Takes the years at each rating from the rating history of a filter's segments (rounded to whole years).</summary>
        private void CurveFromHistory()
        {
            using (var form = new GatheringDefaultCurveFromDataForm(_ViewManager, _RoadModuleManager.FilterBuilder))
            {
                if (form.ShowDialog(this) != DialogResult.OK || form.CurveSuggestions == null)
                    return;
                foreach (DataRow suggestion in form.CurveSuggestions.Rows)
                {
                    DataRow row = _Detail.AsEnumerable().FirstOrDefault(r => Convert.ToInt32(r["Rating"]) == Convert.ToInt32(suggestion["Rating"]));
                    if (row != null && !suggestion.IsNull("Years At Rating"))
                        row["Years"] = (byte)Math.Round(Convert.ToDecimal(suggestion["Years At Rating"]), MidpointRounding.AwayFromZero);
                }
                Refit();
            }
        }
    }
}
