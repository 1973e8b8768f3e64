/*
 * Provides map-viewer helpers for placing route points and snapping them to layer features.
 * MiniMapTools adds four mode buttons to a tool strip and keeps their check marks in step with the
 * viewer's ModeChange event. SnapHelper.FindSnapPoint draws a buffer around a map coordinate and
 * searches the given vector layers inside it. It prefers shapes from point layers and otherwise
 * takes the nearest other shape, returning a point copy plus the layer and shape it snapped to.
 * SegmentPointManagerControl shows a shared LinkedListNotifier of SegmentPoint objects in a
 * property grid, rebuilding it whenever that list changes and reporting the point the user
 * selects. SnapLayerControl lists candidate snap layers as checkboxes and raises one event for
 * each layer whose setting is assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared.Utility;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Tatuk;
using static VELVATEC.Tatuk.TatukUtils;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Core
{
    public static class MiniMapTools
    {
        /// <summary>
        /// Each button's click only assigns viewer.Mode; a button's check mark changes only in the
        /// ModeChange handler below, because ToolStripButton does not toggle Checked on click
        /// unless CheckOnClick is set. Exceptions from the viewer are shown to the user rather than
        /// escaping the UI event.
        /// </summary>
        public static void AddViewerModes(this DRAROVEL_ViewerWnd viewer, ToolStrip mapToolStrip)
        {
            var selectButton = new ToolStripButton
            {
                Checked = true,
                CheckState = CheckState.Checked,
                Image = Resources.cursor,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_SelectButton",
                Size = new Size(36, 36),
                ToolTipText = "Select Features"
            };
            selectButton.Click += delegate
            {
                try
                {
                    viewer.Mode = DRAROVEL_ViewerMode.Select;
                }
                catch (Exception exc)
                {
                    CommonUtils.DisplayException(exc);
                }
            };

            mapToolStrip.Items.Add(selectButton);

            var panButton = new ToolStripButton
            {
                Image = Resources.pan_big,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_PanButton",
                Size = new Size(36, 36),
                ToolTipText = "Pan"
            };
            panButton.Click += delegate
            {
                try
                {
                    viewer.Mode = DRAROVEL_ViewerMode.Drag;
                }
                catch (Exception exc)
                {
                    CommonUtils.DisplayException(exc);
                }
            };

            mapToolStrip.Items.Add(panButton);

            var zoomButton = new ToolStripButton
            {
                Image = Resources.zoom_fit_big,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_ZoomButton",
                Size = new Size(36, 36),
                ToolTipText = "Zoom to Target"
            };
            zoomButton.Click += delegate
            {
                try
                {
                    viewer.Mode = DRAROVEL_ViewerMode.Zoom;
                }
                catch (Exception exc)
                {
                    CommonUtils.DisplayException(exc);
                }
            };
            mapToolStrip.Items.Add(zoomButton);

            var zoomExButton = new ToolStripButton
            {
                Image = Resources.zoom_extend_big,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_ZoomExButton",
                Size = new Size(36, 36),
                ToolTipText = "Drag to Zoom"
            };
            zoomExButton.Click += delegate
            {
                try
                {
                    viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;
                }
                catch (Exception exc)
                {
                    CommonUtils.DisplayException(exc);
                }
            };
            mapToolStrip.Items.Add(zoomExButton);


            // Check states are recomputed from viewer.Mode on every change, so at most one of the
            // four buttons is checked, and none is checked for any mode other than these four.
            viewer.ModeChange += delegate
            {
                try
                {
                    selectButton.Checked = viewer.Mode == DRAROVEL_ViewerMode.Select;
                    panButton.Checked = viewer.Mode == DRAROVEL_ViewerMode.Drag;
                    zoomButton.Checked = viewer.Mode == DRAROVEL_ViewerMode.Zoom;
                    zoomExButton.Checked = viewer.Mode == DRAROVEL_ViewerMode.ZoomEx;
                }
                catch (Exception exc)
                {
                    CommonUtils.DisplayException(exc);
                }
            };

        }

        public static void AddViewerActions(this DRAROVEL_ViewerWnd viewer)
        {
        }
    }

    /// <summary>
    /// Pairs a fixed geographic position with the map shape and snap target that callers attach to
    /// it.
    /// </summary>
    public class SegmentPoint
    {
        private DRAROVEL_ShapePoint _ShapePoint;
        public SegmentPoint(GeoPosition position)
        {
            Position = position;
        }

        /// <summary>
        /// Latitude and Longitude have no setters; they read through Position, which is assigned
        /// only in the constructor, so a point at a new place needs a new SegmentPoint.
        /// </summary>
        public double Latitude { get { return Position.Latitude; } }
        public double Longitude { get { return Position.Longitude; } }
        public DRAROVEL_ShapePoint ShapePoint
        {
            get { return _ShapePoint; }
            set { _ShapePoint = value; }
        }

        public GeoPosition Position { get; }

        /// <summary>
        /// RebuildPropertyGrid reads SnappedToLayer whenever SnappedToShape is non-null and casts
        /// it to DRAROVEL_LayerVector, so callers must set both together.
        /// </summary>
        public DRAROVEL_Shape SnappedToShape { get; set; }
        public MapLayer SnappedToLayer { get; set; }
    }
    public sealed class SegmentPointManagerControl : Control
    {
        /// <summary>
        /// Supplied and shared by the caller; this control edits it through Delete and Clear and
        /// learns of every change, its own included, through LinkedListChanged.
        /// </summary>
        private readonly LinkedListNotifier<SegmentPoint> _SegmentPoints;
        private SegmentPoint _SelectedSegmentPoint;
        private readonly PropertyGrid _SmartPropertyGrid = new PropertyGrid();

        /// <summary>
        /// The grid is filled only in the LinkedListChanged handler, so it stays empty until the
        /// list first changes, even if the list already holds points.
        /// </summary>
        public SegmentPointManagerControl(LinkedListNotifier<SegmentPoint> segmentPoints)
        {
            _SegmentPoints = segmentPoints;
            _SegmentPoints.LinkedListChanged += _SegmentPoints_LinkedListChanged;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            Dock = DockStyle.Fill;
            Controls.Add(_SmartPropertyGrid);
            _SmartPropertyGrid.PropertySelected += _SmartPropertyGrid_PropertySelected;
            _SmartPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;
        }

        /// <summary>
        /// Property.Id carries a HyperlinkAction value: 0 for each point's Delete link, 1 for
        /// Clear. Removing or clearing raises LinkedListChanged, which rebuilds the grid. An
        /// unknown id throws, and the catch shows it to the user.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                var gridAction = (HyperlinkAction)e.PropertyEnum.Property.Id;
                switch (gridAction)
                {
                    case HyperlinkAction.Delete:
                        // Delete links are tagged with their SegmentPoint in RebuildPropertyGrid;
                        // Find returns that point's node so the node itself can be removed.
                        var item = (SegmentPoint) e.PropertyEnum.Property.Tag;
                        var node = _SegmentPoints.Find(item);
                        // The index serves only the trace message.
                        var i = _SegmentPoints.IndexOf(item);
                        _SegmentPoints.Remove(node);
                        Trace.WriteLine($"Delete selected for segment point {i}");
                        break;
                    case HyperlinkAction.Clear:
                        // After clearing, the rebuild leaves only the root category and its Clear
                        // link.
                        _SegmentPoints.Clear();
                        Trace.WriteLine("Clear All Points");
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc);
            }
        }

        /// <summary>
        /// The setter raises SelectedSegmentPointChanged on every assignment, including when the
        /// same point is selected again.
        /// </summary>
        public SegmentPoint SelectedSegmentPoint
        {
            get { return _SelectedSegmentPoint; }
            private set
            {
                _SelectedSegmentPoint = value;
                OnSelectedSegmentPointChanged();
            }
        }
        public event EventHandler SelectedSegmentPointChanged;
        /// <summary>
        /// A row selects a point in one of two ways. Rows with no value, such as categories and
        /// links, pass their Tag. Value rows bound to a SegmentPoint, such as Latitude and
        /// Longitude, pass their target instance. Any other row leaves the selection unchanged.
        /// </summary>
        private void _SmartPropertyGrid_PropertySelected(object sender, PropertySelectedEventArgs e)
        {
            try
            {
                var propertyEnum = e.PropertyEnum;
                if (propertyEnum == null) return;
                if (propertyEnum.Property == null) return;

                //look for selected vertex
                if (propertyEnum.Property.Value == null)
                {
                    // Within this code Tags are only set to SegmentPoint instances, on each
                    // point's sub-category and its Delete link; a row without a Tag yields null
                    // and is ignored.
                    var segPt = (SegmentPoint)propertyEnum.Property.Tag;
                    if (segPt != null)
                    {
                        SelectedSegmentPoint = segPt;
                    }



                    return;
                }

                if (propertyEnum.Property.Value.TargetInstance == null) return;

                if (propertyEnum.Property.Value.TargetInstance is SegmentPoint)
                {
                    var segPt = (SegmentPoint)propertyEnum.Property.Value.TargetInstance;
                    SelectedSegmentPoint = segPt;
                }

            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc);
            }
        }

        /// <summary>
        /// Layout is suspended and the grid hidden while every row is rebuilt, then both are
        /// restored so the new rows appear in one redraw.
        /// </summary>
        private void _SegmentPoints_LinkedListChanged(object sender, EventArgs e)
        {
            try
            {
                _SmartPropertyGrid.SuspendLayout();
                _SmartPropertyGrid.Visible = false;
                RebuildPropertyGrid();
                _SmartPropertyGrid.Visible = true;
                _SmartPropertyGrid.ResumeLayout(true);
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc);
            }
        }

        /// <summary>
        /// Discards all rows and recreates them from the current list order, so row ids and names
        /// always match list positions. Each point's sub-category and properties use its zero-based
        /// position as id, and its Delete link uses id 0 with the point as Tag.
        /// </summary>
        private void RebuildPropertyGrid()
        {
            _SmartPropertyGrid.Clear();

            var cnt = 0;
            var edit = _SmartPropertyGrid.AppendRootCategory(-1, "Segment Points");
            foreach (SegmentPoint segmentPoint in _SegmentPoints)
            {
                string ptName;
                // With three points the names are "First Point (1)", "Point  2" and "Last Point
                // (3)". With one point the first branch wins, giving "First Point (1)" and no last
                // point.
                if (cnt == 0)
                {
                    ptName = $"First Point ({cnt + 1})";
                }
                else if (cnt == _SegmentPoints.Count - 1)
                {
                    ptName = $"Last Point ({cnt + 1})";
                }
                else
                {
                    ptName = $"Point  {cnt + 1}";
                }

                var segPtCat = _SmartPropertyGrid.AppendSubCategory(edit, cnt, ptName);
                segPtCat.Property.Tag = segmentPoint;

                // These rows bind to the segment point by property name, so the strings must match
                // SegmentPoint's property names.
                _SmartPropertyGrid.AppendProperty(segPtCat, cnt, "Latitude", segmentPoint, "Latitude", "");
                _SmartPropertyGrid.AppendProperty(segPtCat, cnt, "Longitude", segmentPoint, "Longitude", "");

                if (segmentPoint.SnappedToShape != null)
                {
                    // The snapped layer must be a DRAROVEL_LayerVector; each of its fields is shown
                    // read-only with the snapped shape's value as text.
                    var layerVector = (DRAROVEL_LayerVector)segmentPoint.SnappedToLayer;
                    var layerProp = _SmartPropertyGrid.AppendSubCategory(segPtCat, cnt, "Snapped To " + segmentPoint.SnappedToLayer.DisplayName + " Layer");
                    // Each field of the snapped layer becomes a read-only string row holding the
                    // snapped shape's value for that field, converted with ToSafeString.
                    foreach (DRAROVEL_FieldInfo fieldInfo in layerVector.Fields)
                    {
                        var objFieldValue = segmentPoint.SnappedToShape.GetField(fieldInfo.Name).ToSafeString();
                        _SmartPropertyGrid.AppendManagedProperty(layerProp, cnt, fieldInfo.Name, typeof(string), objFieldValue, "").SetPropertyReadOnly();
                    }
                }
                // The Tag lets both the Delete handler and the selection handler find which point
                // this link belongs to.
                _SmartPropertyGrid.AppendHyperLinkProperty(segPtCat, (int)HyperlinkAction.Delete, "Delete Point", "").Property.Tag = segmentPoint;
                // Every rebuild collapses each point's sub-category again.
                _SmartPropertyGrid.ExpandProperty(segPtCat, false);
                cnt++;
            }
            _SmartPropertyGrid.AppendHyperLinkProperty(edit, (int)HyperlinkAction.Clear, "Clear Points", "");
        }

        private enum HyperlinkAction
        {
            Delete,
            Clear
        }

        private void OnSelectedSegmentPointChanged()
        {
            SelectedSegmentPointChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    public static class SnapHelper
    {
        /// <summary>
        /// Returns a copy of the snap point, or null if no shape lies within snapMarginPixels, in
        /// which case both out values are null too. When flashOnly is false, mapCoord is moved onto
        /// the snap point; when it is true, mapCoord is left unchanged. Every snapLayers entry must
        /// be a DRAROVEL_LayerVector. Temporary shapes go in scratchLayer and are deleted before
        /// return.
        /// </summary>
        public static DRAROVEL_ShapePoint FindSnapPoint(this IEnumerable<MapLayer> snapLayers, ref DRAROVEL_Point mapCoord,
            bool flashOnly, DRAROVEL_LayerVector scratchLayer, double snapMarginPixels,
            out MapLayer closestUidMapLayer, out DRAROVEL_Shape snappedToShape)
        {
            DRAROVEL_Shape shape = null;
            closestUidMapLayer = null;
            snappedToShape = null;
            // A temporary probe point at mapCoord, used to build the search buffer and to measure
            // distances; it is deleted after the search.
            var point = scratchLayer.CreateShape(DRAROVEL_ShapeType.Point);
            point.AddPart();
            point.AddPoint(mapCoord);
            point.Params.Marker.Size = 0;
            point.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            point.Params.Marker.OutlineColor = Color.Black;
            point.Params.Marker.Pattern = DRAROVEL_BrushStyle.Solid;
            point.Params.Marker.OutlinePattern = DRAROVEL_BrushStyle.Solid;

            DRAROVEL_Shape snoShape = null;
            try
            {
                // The buffer around the probe bounds the search and is deleted in the finally
                // block even if the search throws.
                snoShape = TatukTopology.MakeBuffer(point, snapMarginPixels, 12, true);
                var closestUid = -1;
                DRAROVEL_LayerVector closestLayer = null;
                double minDistance = -1;
                // First pass: only shapes from point layers qualify. Loop fetches shapes in the
                // buffer's extent whose interiors intersect the buffer; "T********" is the DE-9IM
                // pattern asking for an interior-interior intersection.
                foreach (var item in snapLayers)
                {
                    var lyr = (DRAROVEL_LayerVector)item;
                    var lines = lyr.Loop(snoShape.Extent, "", snoShape, "T********", true);
                    foreach (DRAROVEL_Shape extractedShape in lines)
                    {
                        var dist = extractedShape.Distance2Shape(point);
                        // minDistance of -1 marks that nothing has been found yet, so the first
                        // qualifying shape is taken. Later shapes replace it only when strictly
                        // closer, so ties keep the earlier layer and shape.
                        if (lyr.DefaultShapeType == DRAROVEL_ShapeType.Point && (dist < minDistance || minDistance == -1))
                        {
                            minDistance = dist;
                            closestUid = (int)extractedShape.Uid;
                            closestLayer = lyr;
                            closestUidMapLayer = item;
                        }
                    }
                }
                if (closestUid == -1)
                {
                    foreach (var item in snapLayers)
                    {
                        var lyr = (DRAROVEL_LayerVector)item;
                        var lines = lyr.Loop(snoShape.Extent, "", snoShape, "T********", true);
                        foreach (DRAROVEL_Shape extractedShape in lines)
                        {
                            var dist = extractedShape.Distance2Shape(point);
                            if (dist < minDistance || (minDistance == -1 && lyr.DefaultShapeType != DRAROVEL_ShapeType.Point))
                            {
                                minDistance = dist;
                                closestUid = (int)extractedShape.Uid;
                                closestLayer = lyr;
                                closestUidMapLayer = item;
                            }
                        }
                    }
                }
                if (closestUid != -1)
                {

                    // Reloads the winning shape by uid from its layer; GetSnapPoint gives a
                    // candidate point on it.
                    shape = closestLayer.GetShape(closestUid);
                    var distance2Param = 0.0;
                    var tSnapPoint = shape.GetSnapPoint(mapCoord, snapMarginPixels, ref distance2Param);
                    // For arcs, the snap point is replaced by projecting mapCoord onto the line:
                    // the measure along the line is turned back into a point. The -1 and NaN
                    // locals only receive values from GetDistanceOnLine. snappedToShape keeps the
                    // arc, and shape becomes a hidden scratch point so the returned copy is a
                    // point.
                    if (shape is DRAROVEL_ShapeArc shapeArc)
                    {
                        var partIdx = -1;
                        var vertexIdx = partIdx;
                        var lineBeginPt = partIdx;
                        var dist = double.NaN;
                        var measure = shapeArc.GetDistanceOnLine(mapCoord, ref vertexIdx, ref lineBeginPt, ref dist);
                        tSnapPoint = shapeArc.GetPointOnLine(measure, 0);
                        snappedToShape = shape;
                        shape = scratchLayer.CreateShape(DRAROVEL_ShapeType.Point);
                        shape.AddPart();
                        shape.AddPoint(tSnapPoint);
                        shape.IsHidden = true;
                    }
                    point.SetPosition(tSnapPoint, null, 0.0);
                    // With flashOnly set, the snap is reported only through the return value.
                    if (!flashOnly)
                    {
                        mapCoord = tSnapPoint;
                    }
                }
            }
            finally
            {
                snoShape?.Delete();
            }
            point.Delete();
            // For a shape taken directly from a layer, the snapped-to shape is that shape itself.
            if (snappedToShape == null)
            {
                snappedToShape = shape;
            }
            // Copying lets the result outlive the scratch point deleted below.
            var snapCopy = (DRAROVEL_ShapePoint) shape?.CreateCopy();
            // Only the hidden scratch point built for an arc is deleted. A shape from a snap layer
            // equals snappedToShape and is kept.
            if (shape != null && shape != snappedToShape)
            {
                shape.Delete();
            }
            return snapCopy;
        }
    }
    public sealed class SnapLayerControl : Control
    {
        private readonly List<RSMapLayer> _PossibleSnapLayers;
        private readonly List<SnapLayerSelector> _Options = new List<SnapLayerSelector>();
        private readonly PropertyGrid _SmartPropertyGrid = new PropertyGrid();

        /// <summary>
        /// Every layer gets a selector that starts selected. Handlers are attached after each
        /// selector is built, so the IsSelected assignment inside its constructor raises no
        /// SnapLayerSelectionChanged.
        /// </summary>
        public SnapLayerControl(List<RSMapLayer> possibleSnapLayers)
        {
            _PossibleSnapLayers = possibleSnapLayers;

            Dock = DockStyle.Fill;
            foreach (var l in possibleSnapLayers)
            {
                var option = new SnapLayerSelector(l);
                option.PropertyChanged += Selector_PropertyChanged;
                _Options.Add(option);
            }

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SmartPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;
            Controls.Add(_SmartPropertyGrid);
            BuildSmartPropertyGrid();
        }

        /// <summary>
        /// Show All and Hide All assign every selector, so one SnapLayerSelectionChanged fires per
        /// layer, including layers already in that state. Refresh redraws the grid because the
        /// values changed outside it.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                var gridAction = (GridActions)e.PropertyEnum.Property.Id;
                switch (gridAction)
                {
                    case GridActions.HideAll:
                        _Options.ForEach(opt => opt.IsSelected = false);
                        break;
                    case GridActions.ShowAll:
                       _Options.ForEach(opt => opt.IsSelected = true);
                       break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                _SmartPropertyGrid.Refresh();
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc);
            }
        }

        private void Selector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Every selector is created by this control with this handler, so sender is always
                // a SnapLayerSelector.
                var selector = (SnapLayerSelector)sender;
                OnSnapLayerSelectionChanged(new SnapLayerSelectionChangedEventArgs(selector.MapLayer,selector.IsSelected));
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc);
            }
        }

        /// <summary>
        /// Each option is bound by name to its IsSelected property and drawn as a checkbox showing
        /// "On" or "Off"; all of these rows share id 0. The link ids are the GridActions values
        /// read back in the click handler.
        /// </summary>
        private void BuildSmartPropertyGrid()
        {
            var category = _SmartPropertyGrid.AppendRootCategory(-1, "Snap Layer Selection");
            foreach (var option in _Options)
            {
                var propertyEnum = _SmartPropertyGrid.AppendProperty(category, 0, option.Name, option, "IsSelected",
                    "");
                propertyEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                propertyEnum.Property.Value.Look = new PropertyCheckboxLook();
                propertyEnum.Property.Value.ResetDisplayedValues(new[] { "On", "Off" });
            }
            _SmartPropertyGrid.AppendHyperLinkProperty(category, (int)GridActions.ShowAll, "Show All", "");
            _SmartPropertyGrid.AppendHyperLinkProperty(category, (int)GridActions.HideAll, "Hide All", "");
        }
        private enum GridActions
        {
            HideAll,
            ShowAll
        }
        public event EventHandler<SnapLayerSelectionChangedEventArgs> SnapLayerSelectionChanged;

        private void OnSnapLayerSelectionChanged(SnapLayerSelectionChangedEventArgs e)
        {
            SnapLayerSelectionChanged?.Invoke(this,e);
        }

        /// <summary>
        /// Wraps one candidate layer with a selectable flag that the grid edits.
        /// </summary>
        private sealed class SnapLayerSelector : INotifyPropertyChanged
        {
            private bool _IsSelected = true;

            public SnapLayerSelector(RSMapLayer mapLayer)
            {
                Name = mapLayer.DisplayName;
                IsSelected = true;
                MapLayer = mapLayer;
            }

            public bool IsSelected
            {
                get => _IsSelected;
                // Raises PropertyChanged on every assignment, even when the value is unchanged.
                // CallerMemberName fills in "IsSelected".
                set
                {
                    _IsSelected = value;
                    OnPropertyChanged();
                }
            }

            public string Name { get; }
            public MapLayer MapLayer { get; }

            public event PropertyChangedEventHandler PropertyChanged;

            private void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Carries the layer whose selector was assigned and its new selected state.
    /// </summary>
    public class SnapLayerSelectionChangedEventArgs : EventArgs
    {
        public MapLayer MapLayer { get; }
        public bool IsSelected { get; }

        public SnapLayerSelectionChangedEventArgs(MapLayer mapLayer, bool isSelected)
        {
            MapLayer = mapLayer;
            IsSelected = isSelected;
        }
    }
}
