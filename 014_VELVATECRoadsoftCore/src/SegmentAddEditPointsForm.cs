/*
 * Modal editor for drawing or reshaping a line or polygon against the current map view. A shared
 * private constructor collects the visible layers and snap candidates, and a type-specific
 * constructor then loads the starting extent and vertices. InitializeComponent next builds the
 * docked layout around a lazily created SegmentBuilderControl. The builder's ShapeChanged event
 * refreshes the nearby-shapes pane and enables Save once the vertex count suits the configured
 * reference type. AddLine, EditLine and EditPolygon show the dialog and, on Save, return a copy of
 * the built shape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.DockPanelSuite;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using WeifenLuo.WinFormsUI.Docking;
using Extent = VELVATEC.Tatuk.Extent;
using Point = LorlaRel.RENNORIX.DRAROVEL_Point;

namespace VELVATEC.Roadsoft.Core
{
    public sealed class SegmentAddEditPointsForm : RSLDCBaseForm
    {
        //Form Data
        public SegmentBuilderControl SegmentBuilder
        {
            // Created on first read from the form's extent, points and layer lists, so _Extent and
            // _SegmentPoints must already be set. The constructors reach it only through
            // InitializeComponent, which they call last.
            get
            {
                if (_SegmentBuilder == null)
                {
                    _SegmentBuilder = new SegmentBuilderControl(_ViewManager, _LayerType, _Extent, _Config, _PossibleSnapLayers, _VisibleMapLayers, _SegmentPoints, _SelectedSnapLayers) {Dock = DockStyle.Fill};
                    _SegmentBuilder.ShapeChanged += _SegmentBuilder_ShapeChanged;
                }

                return _SegmentBuilder;
            }
        }
        /// <summary>
        /// Also read directly by the point-selection handler and by ShapeChanged, which rely on the
        /// property having built it.
        /// </summary>
        private SegmentBuilderControl _SegmentBuilder;

        //Form Controls
        private Button CancelButton
        {
            // Built once. Cancel sets DialogResult.Cancel before Close, so the static entry points
            // return null. Any exception from closing is shown to the user instead of escaping the
            // click.
            get
            {
                if (_CancelButton == null)
                {
                    _CancelButton = new Button
                    {
                        Text = "&Cancel",
                        MinimumSize = FormExtensions.SaveCancelSize,
                        UseVisualStyleBackColor = true,
                        FlatAppearance = { BorderSize = 3 },
                        Image = Shared.Properties.Resources.cancel,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSizeMode = AutoSizeMode.GrowOnly,
                        AutoSize = true
                    };
                    _CancelButton.Click += (sender, args) =>
                    {
                        try
                        {
                            DialogResult = DialogResult.Cancel;
                            Close();
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    };
                }

                return _CancelButton;
            }
        }
        private Button _CancelButton;

        /// <summary>
        /// Save starts disabled and is enabled only by _SegmentBuilder_ShapeChanged. Clicking it
        /// sets DialogResult.OK, which the static entry points turn into a result.
        /// </summary>
        private Button OkayButton
        {
            get
            {
                if (_OkayButton == null)
                {
                    _OkayButton = new Button()
                    {
                        Text = "Save",
                        MinimumSize = FormExtensions.SaveCancelSize,
                        Padding = new Padding(0),
                        Image = (Image)Shared.Properties.Resources.accept,
                        TextImageRelation = TextImageRelation.ImageBeforeText,
                        AutoSizeMode = AutoSizeMode.GrowOnly,
                        AutoSize = true
                    };
                    _OkayButton.Click += (sender, args) =>
                    {
                        try
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    };
                    _OkayButton.Enabled = false;
                }

                return _OkayButton;
            }
        }
        private Button _OkayButton;
        /// <summary>
        /// Created in InitializeComponent; the ShapeChanged handler writes its SelectionData.
        /// </summary>
        private NearbyShapesDockContent _NearbyShapesControl;

        /// <summary>
        /// Its ShapePresentationReference decides how many points Save needs.
        /// </summary>
        private readonly MapPointEdit.MapPointEditConfiguration _Config;

        //Form State Variables
        private readonly LinkedListNotifier<SegmentPoint> _SegmentPoints = new LinkedListNotifier<SegmentPoint>();
        /// <summary>
        /// Set by each type-specific constructor: from the shape's extent when editing, or as
        /// passed when adding.
        /// </summary>
        private readonly Extent _Extent;
        private readonly RoadsoftLayerType _LayerType;
        private readonly List<RSMapLayer> _PossibleSnapLayers;
        /// <summary>
        /// Filled and emptied by the snap layer panel; this same instance is the one passed to
        /// SegmentBuilderControl.
        /// </summary>
        private readonly List<MapLayer> _SelectedSnapLayers = new List<MapLayer>();
        private readonly ViewManager _ViewManager;
        /// <summary>
        /// Holds clones of the visible layers, apart from intersection layers, in reversed view
        /// order.
        /// </summary>
        private MapLayerBindingList<MapLayer> _VisibleMapLayers;

        /// <summary>
        /// Shared setup that runs before each type-specific constructor. It walks the view's layers
        /// in reverse order. A visible layer goes into _VisibleMapLayers as a clone unless it is an
        /// intersection layer. It also goes into _PossibleSnapLayers, uncloned, if its VectorTypes
        /// has the Point or Arc flag, so a visible intersection layer with points can be a snap
        /// target without being shown. A hidden layer goes into neither list.
        /// </summary>
        private SegmentAddEditPointsForm(ViewManager viewManager, RoadsoftLayerType layerType, MapPointEdit.MapPointEditConfiguration config)
        {
            _ViewManager = viewManager;
            _LayerType = layerType;
            _Config = config;

            //Set Form Variables
            Width = 1050;
            Height = 700;
            Icon = Core.Properties.Resources.line_icon;
            Text = _LayerType.Name + " Add/Edit";
            StartPosition = FormStartPosition.CenterParent;

            //Load layer data
            _VisibleMapLayers = new MapLayerBindingList<MapLayer>();
            _PossibleSnapLayers = new List<RSMapLayer>();

            foreach (var mapLayer in _ViewManager.CurrentView.MapLayers.Reverse())
            {
                if (mapLayer.Visible)
                {
                    if (mapLayer.RSLayerType != RoadsoftLayerType.Intersection)
                    {
                        var newLayer = (RSMapLayer)mapLayer.Clone();
                        _VisibleMapLayers.Add(newLayer);
                    }

                    if (((mapLayer.VectorTypes & VectorType.Point) == VectorType.Point) || ((mapLayer.VectorTypes & VectorType.Arc) == VectorType.Arc))
                    {
                        _PossibleSnapLayers.Add(mapLayer);
                    }
                }
            }
        }

        /// <summary>
        /// Loads only the arc's first part, vertex by vertex in order, as segment points in the
        /// layer's coordinate system. The points are loaded before InitializeComponent so that the
        /// builder is created with them.
        /// </summary>
        private SegmentAddEditPointsForm(ViewManager viewManager, RoadsoftLayerType layerType, DRAROVEL_ShapeArc shapeArc, MapPointEdit.MapPointEditConfiguration config)
            : this(viewManager, layerType, config)
        {
            _Extent = (Extent)shapeArc.Extent;

            var arcPartSize = shapeArc.GetPartSize(0);
            for (var i = 0; i < arcPartSize; i++)
            {
                var p = new SegmentPoint(new GeoPosition(shapeArc.GetPoint(0, i), shapeArc.Layer.CS));
                _SegmentPoints.AddLast(p);
            }

            InitializeComponent();
        }

        /// <summary>
        /// Loads the same way as for an arc, taking only the polygon's first part.
        /// </summary>
        private SegmentAddEditPointsForm(ViewManager viewManager, RoadsoftLayerType layerType, DRAROVEL_ShapePolygon shapePoly, MapPointEdit.MapPointEditConfiguration config)
            : this(viewManager, layerType, config)
        {
            _Extent = (Extent)shapePoly.Extent;

            var arcPartSize = shapePoly.GetPartSize(0);
            for (var i = 0; i < arcPartSize; i++)
            {
                var p = new SegmentPoint(new GeoPosition(shapePoly.GetPoint(0, i), shapePoly.Layer.CS));
                _SegmentPoints.AddLast(p);
            }

            InitializeComponent();
        }

        /// <summary>
        /// Starts with no points, so Save stays disabled until the builder reports enough of them.
        /// </summary>
        private SegmentAddEditPointsForm(ViewManager viewManager, RoadsoftLayerType layerType, Extent extent, MapPointEdit.MapPointEditConfiguration config)
            : this(viewManager, layerType, config)
        {
            _Extent = extent;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog modally over the hosting form and returns null unless it closed with
        /// OK. The shape copy is read before the using block disposes the form.
        /// </summary>
        public static SegmentAddEditPointsData AddLine(ViewManager viewManager, RoadsoftLayerType layerType, Extent extent, MapPointEdit.MapPointEditConfiguration config)
        {
            using (var p = new SegmentAddEditPointsForm(viewManager, layerType, extent, config))
            {
                if (p.ShowDialog(viewManager.HostingForm) != DialogResult.OK) return null;
                return new SegmentAddEditPointsData(p.SegmentBuilder.CurrentShapeCopy);
            }
        }

        /// <summary>
        /// Same flow as AddLine, but seeded with the arc's vertices.
        /// </summary>
        public static SegmentAddEditPointsData EditLine(ViewManager viewManager, RoadsoftLayerType layerType, DRAROVEL_ShapeArc shapeArc, MapPointEdit.MapPointEditConfiguration config)
        {
            using (var p = new SegmentAddEditPointsForm(viewManager, layerType, shapeArc, config))
            {
                if (p.ShowDialog(viewManager.HostingForm) != DialogResult.OK) return null;
                return new SegmentAddEditPointsData(p.SegmentBuilder.CurrentShapeCopy);
            }
        }

        /// <summary>
        /// Same flow as AddLine, but seeded with the polygon's vertices.
        /// </summary>
        public static SegmentAddEditPointsData EditPolygon(ViewManager viewManager, RoadsoftLayerType layerType, DRAROVEL_ShapePolygon shapePoly, MapPointEdit.MapPointEditConfiguration config)
        {
            using (var p = new SegmentAddEditPointsForm(viewManager, layerType, shapePoly, config))
            {
                if (p.ShowDialog(viewManager.HostingForm) != DialogResult.OK) return null;
                return new SegmentAddEditPointsData(p.SegmentBuilder.CurrentShapeCopy);
            }
        }

        #region Form Management

        /// <summary>
        /// Lays out the dock panel with snap layers on the left and the builder as the document,
        /// with Save and Cancel in a 70-pixel row below it. The points list sits on the right and
        /// nearby shapes are auto-hidden on the right. Selecting a point flashes the matching shape
        /// in the builder by its Uid. Toggling a snap layer adds it to or removes it from
        /// _SelectedSnapLayers without duplicates. The point handler can use the _SegmentBuilder
        /// field because the table layout has already built it through the property.
        /// </summary>
        private void InitializeComponent()
        {
            //Return to Map Controls
            var returnButtons = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.RightToLeft,
                Controls = { CancelButton, OkayButton },
                Dock = DockStyle.Fill
            };
            var mainTableLayout = new TableLayoutPanel()
            {
                ColumnStyles = { new ColumnStyle(SizeType.Percent, 100) },
                RowStyles = { new RowStyle(SizeType.Percent, 100), new RowStyle(SizeType.Absolute, 70) },
                Controls = { { SegmentBuilder, 0, 0 }, { returnButtons, 0, 1 } },
                Dock = DockStyle.Fill
            };
            var centerPanelContent = new DockContent()
            {
                Controls = { mainTableLayout }
            };

            _NearbyShapesControl = new NearbyShapesDockContent
            {
                TopLevel = false,
                Width = 300
            };

            //Docking Area
            var dockArea = new DockPanel
            {
                DocumentStyle = DocumentStyle.DockingSdi,
                Dock = DockStyle.Fill
            };
            Controls.Add(dockArea);
            ThemeUtils.SetDockPanelGlobalTheme(this);

            var segmentPointManagerControl = new SegmentPointManagerControl(_SegmentPoints);
            segmentPointManagerControl.SelectedSegmentPointChanged += (sender, args) =>
            {
                _SegmentBuilder.FlashShape((int)segmentPointManagerControl.SelectedSegmentPoint.ShapePoint.Uid);
            };
            var pointsDockContent = new DockContent();
            pointsDockContent.Controls.Add(segmentPointManagerControl);
            pointsDockContent.Text = "Points";
            pointsDockContent.Icon = Core.Properties.Resources.text_list_bullets_icon;

            var snapLayerControl = new SnapLayerControl(_PossibleSnapLayers);
            snapLayerControl.SnapLayerSelectionChanged += (sender, args) =>
            {
                if (args.IsSelected)
                {
                    if (!_SelectedSnapLayers.Contains(args.MapLayer))
                    {
                        _SelectedSnapLayers.Add(args.MapLayer);
                    }
                }
                else
                {
                    if (_SelectedSnapLayers.Contains(args.MapLayer))
                    {
                        _SelectedSnapLayers.Remove(args.MapLayer);
                    }
                }
            };
            var snapLayerDockContent = new DockContent()
            {
                Controls = { snapLayerControl },
                Text = "Snap Layers",
                Icon = Core.Properties.Resources.map_edit
            };
            snapLayerDockContent.Show(dockArea, DockState.DockLeft);
            centerPanelContent.Show(dockArea, DockState.Document);
            pointsDockContent.Show(dockArea, DockState.DockRight);
            _NearbyShapesControl.Show(dockArea, DockState.DockRightAutoHide);

            OkayButton.Enabled = false;
        }

        #endregion Form Management

        #region Form Handlers

        /// <summary>
        /// Runs on each builder change. Nearby shapes are refreshed only while there is at least
        /// one point. Save is enabled for an LRS shape with 2 or more points and for an Area shape
        /// with 3 or more, so an Area shape with 2 points keeps it disabled. Any other reference
        /// type throws.
        /// </summary>
        private void _SegmentBuilder_ShapeChanged(object sender, EventArgs e)
        {
            var pointCount = _SegmentBuilder.PointCount;

            if (pointCount > 0)
            {
                _NearbyShapesControl.SelectionData = new NearbyShapesSelectionData(_SegmentBuilder.VisibleMapLayers, _SegmentBuilder.ScratchLayerUnits, _SegmentBuilder.CurrentShapeCopy);
            }

            if (_Config.ShapePresentationReference == LinearReferenceType.LRS)
            {
                var canOkay = pointCount > 1;
                OkayButton.Enabled = canOkay;
            }
            else if (_Config.ShapePresentationReference == LinearReferenceType.Area)
            {
                var canOkay = pointCount > 2;
                OkayButton.Enabled = canOkay;
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        #endregion Form Handlers
    }
}
