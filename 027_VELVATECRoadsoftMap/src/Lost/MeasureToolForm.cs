using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using WeifenLuo.WinFormsUI.Docking;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Map
{
    /// <summary>
    /// The docked measuring tool of the map's Measure mode: each left click on the map adds a point to the measured
    /// path, a right click starts a new one. The path is drawn on the view's scratch layer as a selected line with a
    /// point at its last vertex (the guardrail form takes the measured path from there); the form shows the length
    /// of the last leg and of the whole path in the units chosen.
    /// </summary>
    public class MeasureToolForm : RSLDCBaseDockableForm
    {
        private const string FEET = "Feet";
        private const string MILES = "Miles";
        private const string METERS = "Meters";

        private readonly ViewManager _ViewManager;
        private readonly DRAROVEL_ViewerWnd _Viewer;
        private readonly List<DRAROVEL_Point> _Points = new List<DRAROVEL_Point>();
        private readonly List<int> _ShapeUIDs = new List<int>();
        private readonly ComboBox _UnitsComboBox = new ComboBox { Name = "_UnitsComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly Label _SegmentLengthLabel = new Label { Name = "_SegmentLengthLabel", AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly Label _TotalLengthLabel = new Label { Name = "_TotalLengthLabel", AutoSize = true, Anchor = AnchorStyles.Left };
        private ScratchMapLayer _DrawnOn;

        public MeasureToolForm(ViewManager viewManager)
        {
            if (viewManager == null)
                throw new ArgumentNullException("viewManager");
            _ViewManager = viewManager;
            Name = "MeasureToolForm";
            Text = "Measure Tool";
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            ShowHint = DockState.Float;
            ClientSize = new Size(260, 130);

            _UnitsComboBox.Items.AddRange(new object[] { FEET, MILES, METERS });
            _UnitsComboBox.SelectedItem = FEET;
            _UnitsComboBox.SelectedIndexChanged += (sender, e) => ShowLengths();

            Button clearButton = new Button { Name = "_ClearButton", Text = "Clear", AutoSize = true };
            clearButton.Click += (sender, e) => Clear();

            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = "Units:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(_UnitsComboBox, 1, 0);
            layout.Controls.Add(new Label { Text = "Segment:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(_SegmentLengthLabel, 1, 1);
            layout.Controls.Add(new Label { Text = "Total:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
            layout.Controls.Add(_TotalLengthLabel, 1, 2);
            layout.Controls.Add(new Label { Text = "Click the map to measure; right-click to start over.", AutoSize = true }, 0, 3);
            layout.SetColumnSpan(layout.GetControlFromPosition(0, 3), 2);
            layout.Controls.Add(clearButton, 1, 4);
            Controls.Add(layout);

            _Viewer = _ViewManager.Viewer;
            if (_Viewer != null)
                _Viewer.MouseDown += Viewer_MouseDown;
            ShowLengths();
        }

        /// <summary>The points of the measured path, in map coordinates.</summary>
        public IList<DRAROVEL_Point> Points
        {
            get { return _Points.AsReadOnly(); }
        }

        /// <summary>The length of the last leg of the path, in map units.</summary>
        public double SegmentLength
        {
            get { return _Points.Count < 2 ? 0 : Distance(_Points[_Points.Count - 2], _Points[_Points.Count - 1]); }
        }

        /// <summary>The length of the whole path, in map units.</summary>
        public double TotalLength
        {
            get
            {
                double total = 0;
                for (int i = 1; i < _Points.Count; i++)
                    total += Distance(_Points[i - 1], _Points[i]);
                return total;
            }
        }

        /// <summary>Adds a point (map coordinates) to the measured path.</summary>
        public void AddPoint(DRAROVEL_Point mapPoint)
        {
            _Points.Add(mapPoint);
            DrawPath();
            ShowLengths();
        }

        /// <summary>Starts a new path: the points and the drawn path are dropped.</summary>
        public void Clear()
        {
            _Points.Clear();
            DrawPath();
            ShowLengths();
        }

        private static double Distance(DRAROVEL_Point a, DRAROVEL_Point b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        private void Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (_ViewManager.MapMode != MapMode.Measure)
                    return;
                if (e.Button == MouseButtons.Right)
                    Clear();
                else if (e.Button == MouseButtons.Left)
                    AddPoint(_Viewer.ScreenToMap(new Point(e.X, e.Y)));
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// The lengths in the units chosen; in map units where the map's units are not known (no map shown).
        /// </summary>
        private void ShowLengths()
        {
            _SegmentLengthLabel.Text = FormatLength(SegmentLength);
            _TotalLengthLabel.Text = FormatLength(TotalLength);
        }

        private string FormatLength(double mapLength)
        {
            DRAROVEL_CSUnits mapUnits = MapUnits();
            if (mapUnits == null)
                return mapLength.ToString("#,##0.###", CultureInfo.CurrentCulture) + " map units";
            string unitName = (string)_UnitsComboBox.SelectedItem;
            DRAROVEL_CSUnits units = unitName == MILES ? TatukUtils.UnitsMiles : unitName == METERS ? TatukUtils.UnitsMeters : TatukUtils.UnitsUSFeet;
            return VELVATEC.Tatuk.Convert.Measurement(mapLength, mapUnits, units).ToString("#,##0.###", CultureInfo.CurrentCulture) + " " + unitName.ToLowerInvariant();
        }

        private DRAROVEL_CSUnits MapUnits()
        {
            DRAROVEL_CSProjectedCoordinateSystem projected = _Viewer == null ? null : _Viewer.CS as DRAROVEL_CSProjectedCoordinateSystem;
            return projected == null ? null : projected.Units;
        }

        /// <summary>
        /// Draws the path on the view's scratch layer: a line through the points and a point at the last one, both
        /// selected; the shapes drawn before are deleted first.
        /// </summary>
        private void DrawPath()
        {
            View view = _ViewManager.CurrentView;
            ScratchMapLayer scratch = view == null ? null : view.ScratchLayer;
            if (_DrawnOn != null && !_DrawnOn.IsDisposed)
            {
                foreach (int uid in _ShapeUIDs)
                    _DrawnOn.DeleteShape(uid);
                _DrawnOn.Update();
            }
            _ShapeUIDs.Clear();
            _DrawnOn = scratch;
            if (scratch == null || _Points.Count == 0)
                return;

            if (_Points.Count > 1)
            {
                DRAROVEL_Shape line = scratch.CreateShape(DRAROVEL_ShapeType.Arc);
                line.AddPart();
                foreach (DRAROVEL_Point point in _Points)
                    line.AddPoint(point);
                _ShapeUIDs.Add((int)line.Uid);
                scratch.SelectShape(line, false);
            }
            DRAROVEL_Shape last = scratch.CreateShape(DRAROVEL_ShapeType.Point);
            last.AddPart();
            last.AddPoint(_Points[_Points.Count - 1]);
            _ShapeUIDs.Add((int)last.Uid);
            scratch.SelectShape(last, false);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                Clear();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _Viewer != null)
                _Viewer.MouseDown -= Viewer_MouseDown;
            base.Dispose(disposing);
        }
    }
}
