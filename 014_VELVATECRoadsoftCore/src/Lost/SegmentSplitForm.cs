using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// The dialog where the user places the split point of a segment: a map of the segment (the
    /// layers the caller hands in, the segment's two halves in red and green, the shapes around it in
    /// blue; a click on the segment places the split there) and the split's mile point, typed in
    /// directly or, in the reference form, as a distance in miles or feet from a reference mile point.
    /// The split must fall strictly between the BMP and the EMP; OK stays disabled until it does.
    /// The dialog only places the split: the callers split the database rows and the map layers.
    /// </summary>
    public class SegmentSplitForm : Form
    {
        private const double FEET_PER_MILE = 5280.0;

        private readonly DRAROVEL_ShapeArc _Shape;
        private readonly double _Bmp;
        private readonly double _Emp;
        private readonly bool _WithReference;

        private readonly NumericUpDown _SplitMPUpDown = new NumericUpDown { Name = "_SplitMPUpDown", DecimalPlaces = 3, Increment = 0.001m, Dock = DockStyle.Fill };
        private readonly NumericUpDown _ReferenceMPUpDown = new NumericUpDown { Name = "_ReferenceMPUpDown", DecimalPlaces = 3, Increment = 0.001m, Maximum = 99999m, Dock = DockStyle.Fill };
        private readonly NumericUpDown _DistanceUpDown = new NumericUpDown { Name = "_DistanceUpDown", DecimalPlaces = 3, Minimum = -999999m, Maximum = 999999m, Dock = DockStyle.Fill };
        private readonly CheckBox _FeetCheckBox = new CheckBox { Name = "_FeetCheckBox", Text = "Feet", AutoSize = true };
        private readonly Label _SplitMPLabel = new Label { Name = "_SplitMPLabel", AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly TextBox _DescriptionTextBox = new TextBox { Name = "_DescriptionTextBox", Dock = DockStyle.Fill };
        private readonly Button _OkButton = new Button { Name = "_OkButton", Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button _CancelButton = new Button { Name = "_CancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel };

        private DRAROVEL_ViewerWnd _Viewer;
        private ScratchMapLayer _ScratchLayer;

        /// <summary>
        /// The dialog for a split of the stretch BMP..EMP at first at <paramref name="splitMP"/>; the
        /// shape (null: no map) is the stretch on the map. With <paramref name="withDescription"/> it asks
        /// for the split's description, starting with <paramref name="description"/>.
        /// </summary>
        public SegmentSplitForm(DRAROVEL_ShapeArc shape, double bmp, double emp, double splitMP, string title, string description, bool withDescription,
            IEnumerable<MapLayer> mapLayersToDisplay, IEnumerable<DRAROVEL_Shape> shapesNearby)
            : this(shape, bmp, emp, title, false, mapLayersToDisplay, shapesNearby)
        {
            _SplitMPUpDown.Value = Clamp(splitMP, _SplitMPUpDown);
            _DescriptionTextBox.Text = description ?? string.Empty;
            _DescriptionTextBox.Enabled = withDescription;
            UpdateSplit();
        }

        /// <summary>
        /// The reference form: the split lies <c>distance</c> (in feet where <paramref name="isFeet"/>, else
        /// miles) past the reference mile point; both start so that the split falls at
        /// <paramref name="splitMP"/>.
        /// </summary>
        public SegmentSplitForm(DRAROVEL_ShapeArc shape, double bmp, double emp, double splitMP, string title, double referenceMilepoint, bool isFeet,
            IEnumerable<MapLayer> mapLayersToDisplay, IEnumerable<DRAROVEL_Shape> shapesNearby)
            : this(shape, bmp, emp, title, true, mapLayersToDisplay, shapesNearby)
        {
            _ReferenceMPUpDown.Value = Clamp(referenceMilepoint, _ReferenceMPUpDown);
            _FeetCheckBox.Checked = isFeet;
            var distance = splitMP - (double)_ReferenceMPUpDown.Value;
            _DistanceUpDown.Value = Clamp(isFeet ? distance * FEET_PER_MILE : distance, _DistanceUpDown);
            UpdateSplit();
        }

        private SegmentSplitForm(DRAROVEL_ShapeArc shape, double bmp, double emp, string title, bool withReference,
            IEnumerable<MapLayer> mapLayersToDisplay, IEnumerable<DRAROVEL_Shape> shapesNearby)
        {
            _Shape = shape;
            _Bmp = bmp;
            _Emp = emp;
            _WithReference = withReference;

            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 520);

            _SplitMPUpDown.Minimum = (decimal)Math.Round(bmp, 3);
            _SplitMPUpDown.Maximum = (decimal)Math.Round(emp, 3);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 6, Padding = new Padding(8) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            for (var i = 0; i < 5; i++)
                layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            layout.Controls.Add(new Label { Text = string.Format("BMP {0:0.000}  -  EMP {1:0.000}", bmp, emp), AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.SetColumnSpan(layout.GetControlFromPosition(0, 1), 2);
            if (withReference)
            {
                layout.Controls.Add(new Label { Text = "Reference milepoint:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
                layout.Controls.Add(_ReferenceMPUpDown, 1, 2);
                var distance = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, WrapContents = false };
                distance.Controls.Add(_DistanceUpDown);
                distance.Controls.Add(_FeetCheckBox);
                layout.Controls.Add(new Label { Text = "Distance from reference:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 3);
                layout.Controls.Add(distance, 1, 3);
                layout.Controls.Add(new Label { Text = "Split milepoint:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 4);
                layout.Controls.Add(_SplitMPLabel, 1, 4);
            }
            else
            {
                layout.Controls.Add(new Label { Text = "Split milepoint:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
                layout.Controls.Add(_SplitMPUpDown, 1, 2);
                layout.Controls.Add(new Label { Text = "Split description:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 3);
                layout.Controls.Add(_DescriptionTextBox, 1, 3);
                layout.Controls.Add(_SplitMPLabel, 1, 4);
            }

            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(_CancelButton);
            buttons.Controls.Add(_OkButton);
            layout.Controls.Add(buttons, 0, 5);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = _OkButton;
            CancelButton = _CancelButton;

            _SplitMPUpDown.ValueChanged += (s, e) => UpdateSplit();
            _ReferenceMPUpDown.ValueChanged += (s, e) => UpdateSplit();
            _DistanceUpDown.ValueChanged += (s, e) => UpdateSplit();
            _FeetCheckBox.CheckedChanged += (s, e) => UpdateSplit();

            if (shape != null)
            {
                _Viewer = new DRAROVEL_ViewerWnd { Dock = DockStyle.Fill };
                layout.Controls.Add(_Viewer, 0, 0);
                layout.SetColumnSpan(_Viewer, 2);
                if (mapLayersToDisplay != null)
                {
                    foreach (var mapLayer in mapLayersToDisplay)
                        mapLayer.AddLayerToViewer(_Viewer);
                }
                _ScratchLayer = new ScratchMapLayer();
                _ScratchLayer.AddLayerToViewer(_Viewer);
                if (shapesNearby != null)
                {
                    foreach (var nearby in shapesNearby)
                    {
                        var copy = _ScratchLayer.DRAROVELLayer.AddShape(nearby);
                        copy.Params.Line.Color = Color.SkyBlue;
                    }
                }
                _Viewer.MouseUp += Viewer_MouseUp;
                Shown += (s, e) =>
                {
                    _Viewer.VisibleExtent = _Shape.Extent;
                    _Viewer.Zoom = _Viewer.Zoom / 2;
                };
            }
        }

        /// <summary>The mile point of the split (-1 when none is placed).</summary>
        public double SplitMP { get; private set; } = -1;

        /// <summary>The split's description as the user typed it.</summary>
        public string Description
        {
            get { return _DescriptionTextBox.Text.Trim(); }
        }

        /// <summary>The reference mile point of the reference form.</summary>
        public double ReferenceMilepoint
        {
            get { return (double)_ReferenceMPUpDown.Value; }
        }

        /// <summary>True when the reference form's distance is in feet.</summary>
        public bool ReferenceIsFeet
        {
            get { return _FeetCheckBox.Checked; }
        }

        private static decimal Clamp(double value, NumericUpDown upDown)
        {
            var d = (decimal)Math.Round(value, 3);
            return Math.Max(upDown.Minimum, Math.Min(upDown.Maximum, d));
        }

        private void UpdateSplit()
        {
            var mp = (double)_SplitMPUpDown.Value;
            if (_WithReference)
            {
                var distance = (double)_DistanceUpDown.Value;
                mp = Math.Round((double)_ReferenceMPUpDown.Value + (_FeetCheckBox.Checked ? distance / FEET_PER_MILE : distance), 3);
                _SplitMPLabel.Text = mp.ToString("0.000");
            }

            var inside = mp > _Bmp && mp < _Emp;
            SplitMP = inside ? mp : -1;
            _OkButton.Enabled = inside;
            if (!_WithReference)
                _SplitMPLabel.Text = inside ? string.Empty : "The split must lie between the BMP and the EMP.";
            else if (!inside)
                _SplitMPLabel.Text += "  (must lie between the BMP and the EMP)";
            DrawSplit();
        }

        private void DrawSplit()
        {
            if (_Viewer == null)
                return;

            _ScratchLayer.DRAROVELLayer.RevertAll();
            if (SplitMP > 0)
            {
                DRAROVEL_Shape left;
                DRAROVEL_Shape right;
                RoadMapLayer.SplitSegmentShape(_Shape, _Bmp, _Emp, SplitMP, out left, out right);
                _ScratchLayer.DRAROVELLayer.AddShape(left).Params.Line.Color = Color.Red;
                _ScratchLayer.DRAROVELLayer.AddShape(right).Params.Line.Color = Color.Green;
            }
            _Viewer.InvalidateExtent(_Viewer.VisibleExtent);
        }

        private void Viewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // the clicked point's place along the segment gives the mile point
            var point = _Viewer.ScreenToMap(new Point(e.X, e.Y));
            int vertexIndex = 0;
            int lineNumber = 0;
            double sign = 0;
            var fraction = _Shape.GetDistanceOnLine(point, ref vertexIndex, ref lineNumber, ref sign) / _Shape.Length();
            var mp = _Bmp + fraction * (_Emp - _Bmp);
            if (_WithReference)
            {
                var distance = mp - (double)_ReferenceMPUpDown.Value;
                _DistanceUpDown.Value = Clamp(_FeetCheckBox.Checked ? distance * FEET_PER_MILE : distance, _DistanceUpDown);
            }
            else
            {
                _SplitMPUpDown.Value = Clamp(mp, _SplitMPUpDown);
            }
        }

        private static void Split(DRAROVEL_ShapeArc shape, double bmp, double emp, double splitMP, out DRAROVEL_ShapeArc shape1, out DRAROVEL_ShapeArc shape2)
        {
            DRAROVEL_Shape left;
            DRAROVEL_Shape right;
            RoadMapLayer.SplitSegmentShape(shape, bmp, emp, splitMP, out left, out right);
            shape1 = (DRAROVEL_ShapeArc)left;
            shape2 = (DRAROVEL_ShapeArc)right;
        }

        private static IEnumerable<DRAROVEL_Shape> Nearby(Dictionary<DRAROVEL_Shape, int> intersectingShapes)
        {
            return intersectingShapes == null ? null : intersectingShapes.Keys;
        }

        /// <summary>
        /// Shows the dialog for splitting the shape; true when the user confirmed a split, with the
        /// two halves, the split's description (handed on as <paramref name="bearing"/>) and the mile
        /// point of the split. With <paramref name="askDescription"/> (the road layer, which hands the
        /// description on to the database split; the sidewalk layer passes false) the dialog asks for
        /// the description. Every caller passes 0 for <paramref name="forRate"/> and
        /// <paramref name="totalMiles"/>; the dialog reads neither.
        /// </summary>
        public static bool SplitSegment(DRAROVEL_ShapeArc shapeToBeSplit, int segmentID, double bmp, double emp, int forRate, int totalMiles,
            IEnumerable<MapLayer> mapLayersToDisplay, Dictionary<DRAROVEL_Shape, int> intersectingShapes, Form hostingForm,
            out DRAROVEL_ShapeArc leftShape, out DRAROVEL_ShapeArc rightShape, out string bearing, out double splitMP, bool askDescription)
        {
            leftShape = null;
            rightShape = null;
            bearing = string.Empty;
            splitMP = -1;
            var title = "Split Segment " + segmentID;
            using (var form = new SegmentSplitForm(shapeToBeSplit, bmp, emp, (bmp + emp) / 2, title, string.Empty, askDescription, mapLayersToDisplay, Nearby(intersectingShapes)))
            {
                if (form.ShowDialog(hostingForm) != DialogResult.OK || form.SplitMP < 0)
                    return false;
                splitMP = form.SplitMP;
                bearing = form.Description;
            }
            Split(shapeToBeSplit, bmp, emp, splitMP, out leftShape, out rightShape);
            return true;
        }

        /// <summary>
        /// Shows the dialog for moving the split point shared by two adjacent segments (BMP the first
        /// one's, EMP the second one's); true when the user confirmed, with the two reshaped segments
        /// and the new mile point.
        /// </summary>
        public static bool AdjustSplit(List<DRAROVEL_Shape> segmentsToAdjust, int segment1ID, int segment2ID, double bmp, double emp, double originalSplitPoint,
            int forRate, int totalMiles, IEnumerable<MapLayer> mapLayersToDisplay, Dictionary<DRAROVEL_Shape, int> intersectingShapes, Form hostingForm,
            out DRAROVEL_ShapeArc shape1, out DRAROVEL_ShapeArc shape2, out double adjustMP)
        {
            shape1 = null;
            shape2 = null;
            adjustMP = -1;
            var joined = TatukUtils.UnionArcs(segmentsToAdjust);
            var title = "Adjust Split of Segments " + segment1ID + " and " + segment2ID;
            using (var form = new SegmentSplitForm(joined, bmp, emp, originalSplitPoint, title, string.Empty, false, mapLayersToDisplay, Nearby(intersectingShapes)))
            {
                if (form.ShowDialog(hostingForm) != DialogResult.OK || form.SplitMP < 0)
                    return false;
                adjustMP = form.SplitMP;
            }
            Split(joined, bmp, emp, adjustMP, out shape1, out shape2);
            return true;
        }

        /// <summary>
        /// Like <see cref="AdjustSplit"/>, with the split point measured from a reference mile point
        /// (<paramref name="referenceMilepoint"/>, in the unit <paramref name="isFeet"/> tells); the
        /// reference and the unit the user settled on come back for the next split.
        /// </summary>
        public static bool AdjustSplitWithReference(List<DRAROVEL_Shape> segmentsToAdjust, int segment1ID, int segment2ID, double bmp, double emp, double originalSplitPoint,
            double referenceMP, int prno, MapLayer fwsegMapLayer, IEnumerable<MapLayer> mapLayersToDisplay, Dictionary<DRAROVEL_Shape, int> intersectingShapes, Form hostingForm, bool isFeet,
            ref DRAROVEL_ShapeArc shape1, ref DRAROVEL_ShapeArc shape2, ref double newSplitMP, ref double referenceMilepoint, ref bool refIsFeet)
        {
            var joined = TatukUtils.UnionArcs(segmentsToAdjust);
            var title = "Adjust Split of Segments " + segment1ID + " and " + segment2ID + " (PR " + prno + ")";
            using (var form = new SegmentSplitForm(joined, bmp, emp, originalSplitPoint, title, referenceMilepoint, isFeet, WithLayer(mapLayersToDisplay, fwsegMapLayer), Nearby(intersectingShapes)))
            {
                if (form.ShowDialog(hostingForm) != DialogResult.OK || form.SplitMP < 0)
                    return false;
                newSplitMP = form.SplitMP;
                referenceMilepoint = form.ReferenceMilepoint;
                refIsFeet = form.ReferenceIsFeet;
            }
            Split(joined, bmp, emp, newSplitMP, out shape1, out shape2);
            return true;
        }

        /// <summary>
        /// Like <see cref="SplitSegment"/>, with the split point measured from a reference mile point.
        /// <paramref name="referenceLeftPath"/> is left as given: no caller reads it.
        /// </summary>
        public static bool SplitSegmentWithReference(DRAROVEL_ShapeArc shapeToBeSplit, int segmentID, double bmp, double emp, double referenceMP,
            int prno, MapLayer fwsegMapLayer, IEnumerable<MapLayer> mapLayersToDisplay, Dictionary<DRAROVEL_Shape, int> intersectingShapes, Form hostingForm, bool isFeet,
            ref DRAROVEL_ShapeArc shape1, ref DRAROVEL_ShapeArc shape2, ref string referenceLeftPath, ref double newSplitMP, ref double referenceMilepoint, ref bool refIsFeet)
        {
            var title = "Split Segment " + segmentID + " (PR " + prno + ")";
            using (var form = new SegmentSplitForm(shapeToBeSplit, bmp, emp, (bmp + emp) / 2, title, referenceMilepoint, isFeet, WithLayer(mapLayersToDisplay, fwsegMapLayer), Nearby(intersectingShapes)))
            {
                if (form.ShowDialog(hostingForm) != DialogResult.OK || form.SplitMP < 0)
                    return false;
                newSplitMP = form.SplitMP;
                referenceMilepoint = form.ReferenceMilepoint;
                refIsFeet = form.ReferenceIsFeet;
            }
            Split(shapeToBeSplit, bmp, emp, newSplitMP, out shape1, out shape2);
            return true;
        }

        private static IEnumerable<MapLayer> WithLayer(IEnumerable<MapLayer> mapLayersToDisplay, MapLayer fwsegMapLayer)
        {
            var layers = new List<MapLayer>();
            if (fwsegMapLayer != null)
                layers.Add(fwsegMapLayer);
            if (mapLayersToDisplay != null)
                layers.AddRange(mapLayersToDisplay);
            return layers;
        }
    }
}
