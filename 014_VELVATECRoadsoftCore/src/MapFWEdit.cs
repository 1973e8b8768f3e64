/*
 * Hosts a map editor for road framework segments in its own viewer, built from the current view of
 * the passed ViewManager. The constructor clones each visible non-intersection layer into the
 * viewer and keeps visible external shapefiles as extra snap targets. It then adds scratch layers
 * for the original and the working shapes and starts in the Tag-2 selection mode. Load locks the
 * viewer and fills the segment grid. Shown makes sure the intersection layer holds data, importing
 * it if the user agrees, before it unlocks the viewer and copies the main view's extent. After
 * that, radio buttons pick the edit mode, tool strip buttons and keys A/S/D/Q drive the viewer,
 * and the fields _InEdit, _PickNewShape and _FWSegment decide which actions the buttons accept.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using C1.Win.C1FlexGrid;
using Microsoft.SqlServer.MessageBox;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Tatuk;

using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;

using DALRINOR.Common;
using System.ServiceModel;
using VELVATEC.Roadsoft.Shared.Properties;
using System.Runtime.Serialization.Json;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Roadsoft.Core
{
    public partial class MapFWEdit : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
    {
        #region MapLayer variables ************
        

        /// <summary>
        /// Working layer drawn in red at width 2; in split mode it holds the split line started on
        /// mouse-down, and its edits are reverted each time a new split line begins.
        /// </summary>
        private ScratchMapLayer _ScratchMapLayer;
        private ScratchMapLayer _IntScratchMapLayer;
        /// <summary>
        /// Scratch layer created and added to the viewer just before _ScratchMapLayer.
        /// </summary>
        private ScratchMapLayer _OriginalLayer;

        private RSMapLayer _FWSegLayer;
        private RSMapLayer _IntLayer;

        private VELVATEC.Roadsoft.Shared.OM.ReferencedPoint _LinearReferenceData;

        /// <summary>
        /// Set during construction to the first shapefile found; after that, ToggleSnapLayer keeps
        /// it equal to whichever shapefile is the current snap target.
        /// </summary>
        private DRAROVEL_LayerVector _OtherSnapLayer;
        private DRAROVEL_LayerVector _SecondSnapLayer;
        private DRAROVEL_LayerVector _ThirdSnapLayer;

        /// <summary>
        /// Visible external shapefiles, in the reverse of the view's layer order; empty if none was
        /// visible at construction.
        /// </summary>
        private List<DRAROVEL_LayerVector> _SnapLayers;
        /// <summary>
        /// Position in _SnapLayers of the shapefile last chosen by ToggleSnapLayer; starts at 0.
        /// </summary>
        private int _CurrentSnapLayerIndex;

        private int _IntersectionUID = 0;
        private decimal _IntersectionMP = 0;

        private RoadsoftLayerType _Layer;
        /// <summary>
        /// Set from the Tag of the checked radio button (1, 2 or 3); EditExisting is required for
        /// delete, merge and PR actions, and SplitSegment enables split-line drawing on mouse-down.
        /// </summary>
        private MapEditMode _MapSelectionMode;
        private ViewManager _ViewManager;
        /// <summary>
        /// Read once in the constructor; when false, Shown asks the user to import the intersection
        /// layer before any editing.
        /// </summary>
        private bool _IntersectionImported = false;

        private double _PixelsToMapUnits5 = 0;
        private double _PixelsToMapUnits10 = 0;
        #endregion



        #region Editor Variables **********
        /// <summary>
        /// Chooses the viewer mode for the Select button: Edit when true, Select otherwise.
        /// </summary>
        private bool _InEdit = false;
        /// <summary>
        /// Together with EditExisting mode, this gates the Delete, Merge, New PR and Set PR
        /// buttons; the A key also returns to Select mode while it is true.
        /// </summary>
        private bool _PickNewShape = false;
        /// <summary>
        /// Set to true only after the user confirms the Merge prompt; this form performs no merge
        /// itself.
        /// </summary>
        private bool _MergeShape = false;
        /// <summary>
        /// Segment being edited; when null, the A key selects rather than edits, and its PRNo is
        /// the default text in the Set PR prompt.
        /// </summary>
        private FWSegment _FWSegment;

        /// <summary>
        /// Arc in the scratch layer; each split-mode mouse-down replaces it with a one-part arc
        /// that starts at the pressed point.
        /// </summary>
        private DRAROVEL_ShapeArc _SplitLine;
        private DRAROVEL_ShapeArc _EditShape;
        private string _SplitDescription;
        private MapFWEdit_NewSegmentForm _NewSegDataForm;

        // variables to track edits;
        private bool _EditsOccured = false;
       
        #endregion

        /// <summary>
        /// Clones of the visible layers that are neither intersection nor external; Toggle Layers
        /// flips the visibility of each one.
        /// </summary>
        private List<RSMapLayer> _MapLayers;
        
        private const String STATUS = "RSStatus2";

        /// <summary>
        /// Cleared when the user cancels an edit.
        /// </summary>
        private DRAROVEL_ShapeArc _OtherShape;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private ToolStripContainer _RootToolStripContainer;
        private DRAROVEL_ViewerWnd _Viewer;
        private ToolStrip _MapToolStrip;
        private ToolStripButton _SelectButton;
        private ToolStripButton _PanButton;
        private ToolStripButton _ZoomButton;
        private ToolStripButton _ZoomExButton;
        private ToolStripSeparator _toolStripSeparator;
        private ToolStripButton _ZoomOutButton;
        private ToolStripButton _ZoomToFullExtentButton;
        private FlowLayoutPanel _FlowLayoutPanel;
        private RadioButton _AddShapeRadioButton;
        private RadioButton _EditShapeRadioButton;
        private ToolStripSeparator _ToolStrip1;
        private ToolStripButton _UndoButton;
        private ToolStripButton _RedoButton;
        private ToolStripButton _DeleteShapeButton;
        private ToolStripButton _ChangeWindingButton;
        private ToolStripSeparator _ToolStrip2;
        private ToolStripButton _SaveMapButton;
        private ToolStripButton _CancelMapButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private RadioButton _SplitShapeRadioButton;
        private ToolStripButton _MergeShapeButton;
        private Label _DistanceLabel;
        private ToolStripButton _NewPRButton;
        private ToolStripButton _SetPRButton;
        private Button _ToggleRoad;
        private Button _MapItButton;
        private Button _ToggleLabelButton;

        /// <summary>
        /// Builds the form's controls and hooks their events: the map tool strip above, the viewer on
        /// the left and, on the right, the edit-mode buttons (Tag: the MapEditMode), the segment's
        /// property grid, the snap distance and the toggle buttons. The images are set by the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._RootToolStripContainer = new ToolStripContainer();
            this._TableLayoutPanel = new TableLayoutPanel();
            this._Viewer = new DRAROVEL_ViewerWnd();
            this._FlowLayoutPanel = new FlowLayoutPanel();
            this._AddShapeRadioButton = new RadioButton();
            this._EditShapeRadioButton = new RadioButton();
            this._SplitShapeRadioButton = new RadioButton();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._DistanceLabel = new Label();
            this._ToggleRoad = new Button();
            this._ToggleLabelButton = new Button();
            this._MapItButton = new Button();
            this._MapToolStrip = new ToolStrip();
            this._SelectButton = new ToolStripButton();
            this._PanButton = new ToolStripButton();
            this._ZoomButton = new ToolStripButton();
            this._ZoomExButton = new ToolStripButton();
            this._toolStripSeparator = new ToolStripSeparator();
            this._ZoomOutButton = new ToolStripButton();
            this._ZoomToFullExtentButton = new ToolStripButton();
            this._ToolStrip1 = new ToolStripSeparator();
            this._UndoButton = new ToolStripButton();
            this._RedoButton = new ToolStripButton();
            this._DeleteShapeButton = new ToolStripButton();
            this._ChangeWindingButton = new ToolStripButton();
            this._MergeShapeButton = new ToolStripButton();
            this._NewPRButton = new ToolStripButton();
            this._SetPRButton = new ToolStripButton();
            this._ToolStrip2 = new ToolStripSeparator();
            this._SaveMapButton = new ToolStripButton();
            this._CancelMapButton = new ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._RootToolStripContainer.ContentPanel.SuspendLayout();
            this._RootToolStripContainer.TopToolStripPanel.SuspendLayout();
            this._RootToolStripContainer.SuspendLayout();
            this._TableLayoutPanel.SuspendLayout();
            this._FlowLayoutPanel.SuspendLayout();
            this._MapToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _RootToolStripContainer
            // 
            this._RootToolStripContainer.ContentPanel.Controls.Add(this._TableLayoutPanel);
            this._RootToolStripContainer.Dock = DockStyle.Fill;
            this._RootToolStripContainer.Name = "_RootToolStripContainer";
            this._RootToolStripContainer.TopToolStripPanel.Controls.Add(this._MapToolStrip);
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300F));
            this._TableLayoutPanel.Controls.Add(this._Viewer, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 1, 0);
            this._TableLayoutPanel.Dock = DockStyle.Fill;
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 1;
            this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            // 
            // _Viewer
            // 
            this._Viewer.Dock = DockStyle.Fill;
            this._Viewer.Name = "_Viewer";
            this._Viewer.KeyDown += new KeyEventHandler(this._Viewer_KeyDown);
            this._Viewer.MouseDown += new MouseEventHandler(this._Viewer_MouseDown);
            this._Viewer.MouseUp += new MouseEventHandler(this._Viewer_MouseUp);
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.Controls.Add(this._AddShapeRadioButton);
            this._FlowLayoutPanel.Controls.Add(this._EditShapeRadioButton);
            this._FlowLayoutPanel.Controls.Add(this._SplitShapeRadioButton);
            this._FlowLayoutPanel.Controls.Add(this._SmartPropertyGrid);
            this._FlowLayoutPanel.Controls.Add(this._DistanceLabel);
            this._FlowLayoutPanel.Controls.Add(this._ToggleRoad);
            this._FlowLayoutPanel.Controls.Add(this._ToggleLabelButton);
            this._FlowLayoutPanel.Controls.Add(this._MapItButton);
            this._FlowLayoutPanel.Dock = DockStyle.Fill;
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            // 
            // _AddShapeRadioButton
            // 
            this._AddShapeRadioButton.Appearance = Appearance.Button;
            this._AddShapeRadioButton.Name = "_AddShapeRadioButton";
            this._AddShapeRadioButton.Size = new Size(90, 23);
            this._AddShapeRadioButton.Tag = "1";
            this._AddShapeRadioButton.Text = "Add";
            this._AddShapeRadioButton.TextAlign = ContentAlignment.MiddleCenter;
            this._AddShapeRadioButton.CheckedChanged += new EventHandler(this._MapSelectionMode_CheckedChanged);
            // 
            // _EditShapeRadioButton
            // 
            this._EditShapeRadioButton.Appearance = Appearance.Button;
            this._EditShapeRadioButton.Name = "_EditShapeRadioButton";
            this._EditShapeRadioButton.Size = new Size(90, 23);
            this._EditShapeRadioButton.Tag = "2";
            this._EditShapeRadioButton.Text = "Edit";
            this._EditShapeRadioButton.TextAlign = ContentAlignment.MiddleCenter;
            this._EditShapeRadioButton.CheckedChanged += new EventHandler(this._MapSelectionMode_CheckedChanged);
            // 
            // _SplitShapeRadioButton
            // 
            this._SplitShapeRadioButton.Appearance = Appearance.Button;
            this._SplitShapeRadioButton.Name = "_SplitShapeRadioButton";
            this._SplitShapeRadioButton.Size = new Size(90, 23);
            this._SplitShapeRadioButton.Tag = "3";
            this._SplitShapeRadioButton.Text = "Split";
            this._SplitShapeRadioButton.TextAlign = ContentAlignment.MiddleCenter;
            this._SplitShapeRadioButton.CheckedChanged += new EventHandler(this._MapSelectionMode_CheckedChanged);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.Size = new Size(290, 400);
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.4;
            // 
            // _DistanceLabel
            // 
            this._DistanceLabel.BackColor = Color.White;
            this._DistanceLabel.BorderStyle = BorderStyle.FixedSingle;
            this._DistanceLabel.Name = "_DistanceLabel";
            this._DistanceLabel.Size = new Size(290, 23);
            this._DistanceLabel.Text = "Distance";
            this._DistanceLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // _ToggleRoad
            // 
            this._ToggleRoad.Name = "_ToggleRoad";
            this._ToggleRoad.Size = new Size(90, 23);
            this._ToggleRoad.Text = "Toggle Layers";
            this._ToggleRoad.Click += new EventHandler(this._ToggleRoad_Click);
            // 
            // _ToggleLabelButton
            // 
            this._ToggleLabelButton.Name = "_ToggleLabelButton";
            this._ToggleLabelButton.Size = new Size(90, 23);
            this._ToggleLabelButton.Text = "Toggle Labels";
            this._ToggleLabelButton.Click += new EventHandler(this._ToggleLabelButton_Click);
            // 
            // _MapItButton
            // 
            this._MapItButton.Name = "_MapItButton";
            this._MapItButton.Size = new Size(90, 23);
            this._MapItButton.Text = "Map It";
            this._MapItButton.Click += new EventHandler(this._MapItButton_Click);
            // 
            // _MapToolStrip
            // 
            this._MapToolStrip.Dock = DockStyle.None;
            this._MapToolStrip.Items.AddRange(new ToolStripItem[] {
            this._SelectButton,
            this._PanButton,
            this._ZoomButton,
            this._ZoomExButton,
            this._toolStripSeparator,
            this._ZoomOutButton,
            this._ZoomToFullExtentButton,
            this._ToolStrip1,
            this._UndoButton,
            this._RedoButton,
            this._DeleteShapeButton,
            this._ChangeWindingButton,
            this._MergeShapeButton,
            this._NewPRButton,
            this._SetPRButton,
            this._ToolStrip2,
            this._SaveMapButton,
            this._CancelMapButton});
            this._MapToolStrip.Name = "_MapToolStrip";
            InitializeMapToolButton(this._SelectButton, "_SelectButton", "Select");
            InitializeMapToolButton(this._PanButton, "_PanButton", "Pan");
            InitializeMapToolButton(this._ZoomButton, "_ZoomButton", "Zoom");
            InitializeMapToolButton(this._ZoomExButton, "_ZoomExButton", "Zoom In");
            InitializeMapToolButton(this._ZoomOutButton, "_ZoomOutButton", "Zoom Out");
            InitializeMapToolButton(this._ZoomToFullExtentButton, "_ZoomToFullExtentButton", "Zoom to Full Extent");
            InitializeMapToolButton(this._UndoButton, "_UndoButton", "Undo");
            InitializeMapToolButton(this._RedoButton, "_RedoButton", "Redo");
            InitializeMapToolButton(this._DeleteShapeButton, "_DeleteShapeButton", "Delete Segment");
            InitializeMapToolButton(this._ChangeWindingButton, "_ChangeWindingButton", "Change Direction");
            InitializeMapToolButton(this._MergeShapeButton, "_MergeShapeButton", "Merge Segments");
            InitializeMapToolButton(this._NewPRButton, "_NewPRButton", "New PR");
            InitializeMapToolButton(this._SetPRButton, "_SetPRButton", "Set PR");
            this._SetPRButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            InitializeMapToolButton(this._SaveMapButton, "_SaveMapButton", "Save");
            InitializeMapToolButton(this._CancelMapButton, "_CancelMapButton", "Cancel");
            // 
            // MapFWEdit
            // 
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this._RootToolStripContainer);
            this.KeyPreview = true;
            this.Name = "MapFWEdit";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Framework Edit";
            this.Load += new EventHandler(this.MapFWEdit_Load);
            this.Shown += new EventHandler(this.MapFWEdit_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._MapToolStrip.ResumeLayout(false);
            this._MapToolStrip.PerformLayout();
            this._FlowLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.ResumeLayout(false);
            this._RootToolStripContainer.ContentPanel.ResumeLayout(false);
            this._RootToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this._RootToolStripContainer.TopToolStripPanel.PerformLayout();
            this._RootToolStripContainer.ResumeLayout(false);
            this._RootToolStripContainer.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Every tool strip button is routed to MapToolBar_Button_Click, which tells them apart by
        /// object reference, so the name and text only label the button. Display is image-only; Set
        /// PR switches back to text after this call because it gets no image.
        /// </summary>
        private void InitializeMapToolButton(ToolStripButton button, string name, string text)
        {
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.Name = name;
            button.Text = text;
            button.ToolTipText = text;
            button.Click += new EventHandler(this.MapToolBar_Button_Click);
        }



        /// <summary>
        /// Order matters: the cloned view layers go into the viewer first, then the segment layer,
        /// the two scratch layers and the intersection layers. Checking the Edit radio button at
        /// the end raises CheckedChanged, which sets the starting mode.
        /// </summary>
        public MapFWEdit(ViewManager viewManager, RoadsoftLayerType layer)
        {
            InitializeComponent();
            this._SelectButton.Image = Resources.cursor;           
            this._PanButton.Image = Resources.pan_big;
            this._ZoomButton.Image = Resources.zoom_fit_big;
            this._ZoomExButton.Image = Resources.zoom_in_big;
            this._ZoomOutButton.Image = Resources.zoom_out_big;
            this._ZoomToFullExtentButton.Image = Resources.Zoom_to_Full_Extent_Big;
           
            this._UndoButton.Image = VELVATEC.Roadsoft.Core.Properties.Resources.undo_green;
            this._RedoButton.Image = VELVATEC.Roadsoft.Core.Properties.Resources.redo_green;
            this._ChangeWindingButton.Image = VELVATEC.Roadsoft.Core.Properties.Resources.flip;
            this._DeleteShapeButton.Image = VELVATEC.Roadsoft.Core.Properties.Resources.deletered;
            this._MergeShapeButton.Image = VELVATEC.Roadsoft.Core.Properties.Resources.revert;
            this._NewPRButton.Image = Resources.image;
            this._SaveMapButton.Image = VELVATEC.Roadsoft.Core.Properties.Resources.database_save;
            this._CancelMapButton.Image = Resources.cancel;
            
            _Layer = layer;
            _ViewManager = viewManager;
            // Queried once here; Shown relies on this value to decide whether the import prompt is
            // needed.
            this._IntersectionImported = CoreDBUtils.IntersectionLayerHasData();

            // create the mapLayers
            this._MapLayers = new List<RSMapLayer>();

            foreach (RSMapLayer mapLayer in _ViewManager.CurrentView.MapLayers)
            {
                if (mapLayer.RSLayerType == RoadsoftLayerType.External)
                {
                    RSMapLayer projLayer = mapLayer;

                    if (projLayer.DRAROVELLayer is DRAROVEL_LayerSHP)
                    {
                        DRAROVEL_LayerSHP shapefile = (DRAROVEL_LayerSHP)projLayer.DRAROVELLayer;
                    }
                    
                }
               
            }

            this._SnapLayers = new List<DRAROVEL_LayerVector>();

            // Visits the view's layers last to first, so both the viewer and _SnapLayers receive
            // them in reverse order.
            foreach (RSMapLayer mapLayer in _ViewManager.CurrentView.MapLayers.Reverse())
            {
                if (mapLayer.Visible)
                {
                    // The intersection layer is left out here and not cloned.
                    if (mapLayer.RSLayerType != RoadsoftLayerType.Intersection)
                    {
                        RSMapLayer projLayer = (RSMapLayer)mapLayer.Clone();

                        // External shapefiles go to the snap list rather than _MapLayers, so
                        // Toggle Layers never hides them. Other external layers reach the viewer
                        // but join neither list.
                        if (mapLayer.RSLayerType == RoadsoftLayerType.External)
                        {
                            if (projLayer.DRAROVELLayer is DRAROVEL_LayerSHP)
                            {
                                DRAROVEL_LayerSHP shapefile = (DRAROVEL_LayerSHP)projLayer.DRAROVELLayer;
                                this._SnapLayers.Add(shapefile);
                                // Always reassigned to element 0, so after the loop it points to
                                // the first shapefile added, not the last.
                                this._OtherSnapLayer = this._SnapLayers[0];
                            }

                        }
                        else
                        {
                            this._MapLayers.Add(projLayer);
                        }
                        // Each visible non-intersection layer is added to the editor's viewer as a
                        // clone of the view's layer.
                        projLayer.AddLayerToViewer(this._Viewer);   
                    }
                }
            }


            this.SetupFWSegLayer();
           


            _OriginalLayer = new ScratchMapLayer();
            _OriginalLayer.AddLayerToViewer(this._Viewer);

            _ScratchMapLayer = new ScratchMapLayer();
            _ScratchMapLayer.AddLayerToViewer(this._Viewer);

            // Styles the working layer so that split lines and edits stand out against the cloned
            // map layers.
            _ScratchMapLayer.DRAROVELLayer.Params.Line.Color = Color.Red;
            _ScratchMapLayer.DRAROVELLayer.Params.Line.Width = 2;

            this.SetupIntersectionLayers();

           
           
            // Raises _MapSelectionMode_CheckedChanged, which parses Tag "2" into
            // _MapSelectionMode, highlights the button and puts the viewer in Select mode.
            this._EditShapeRadioButton.Checked = true;
            this.ToggleControls(false);

            // MOUSE WHEEL has to be trapped here cause it does not trigger the viewers MouseWheel event
            this.MouseWheel += new MouseEventHandler(MapFWEdit_MouseWheel);
        }


        private void MapFWEdit_Load(object sender, EventArgs e)
        {
            try
            {
                //trap key strokes on the form
                this.KeyDown += new KeyEventHandler(_Viewer_KeyDown);
            
                _Viewer.AutoCenter = false;
                _Viewer.SelectionOutlineOnly = true;
                _Viewer.SelectionWidth =  -2 ;
                _Viewer.SelectionTransparency = 50;

                // Stays locked until Shown passes its intersection checks; if Shown returns early,
                // the viewer is never unlocked.
                _Viewer.Lock();

                // some map management utilities hook into this type of button
                this.SetMapModeToolbarButtons();

                this.Text = "Edit Framework";            

                this.PopulateFWSegGrid();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

        }

        private void MapFWEdit_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (!_Viewer.IsEmpty)
                {
                    // Wheel down (negative Delta) zooms by 0.8 and wheel up by 1.25; since 0.8 ×
                    // 1.25 = 1, one notch each way restores the scale.
                    double factor = e.Delta < 0 ? 0.8 : 1.25;
                    _Viewer.ZoomBy(factor, e.X, e.Y);
                }
            }
            catch (Exception exc)
            {
                // Wheel errors are only traced, so a failed zoom never interrupts the user with a
                // dialog.
                Trace.WriteLine("Swallowed exception (" + exc.GetType().Name + ") responding to MouseWheel: " + exc.ToHumanReadableString(), typeof(MapFWEdit).Name);
            }
        }

        
        /// <summary>
        /// Three paths set DialogResult to Cancel, which closes a form opened with ShowDialog: the
        /// user declines the import, the view has no intersection layer, or the intersection layer
        /// is still empty after the import.
        /// </summary>
        private void MapFWEdit_Shown(object sender, EventArgs e)
        {
            if (!this._IntersectionImported)
            {
                if (MessageBox.Show((IWin32Window)this, "The Intersection Layer must be imported in order to add or edit point data.", "Intersection Layer Not Imported", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }  

                if (!_ViewManager.CurrentView.MapLayers.Contains(RoadsoftLayerType.Intersection))
                {
                    this.DialogResult = DialogResult.Cancel;
                    return;
                } 

                this._ViewManager.ImportDistributionLayer(this._ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Intersection]);

                if (!(CoreDBUtils.IntersectionLayerHasData()))
                {
                    this.DialogResult = DialogResult.Cancel;
                    return;
                } 
            }
            
            // Unlocking here, after the checks, keeps the viewer frozen while the user decides
            // about the import.
            this._Viewer.Unlock();
           
            // Opens the editor on the same area the main view is showing.
            this._Viewer.VisibleExtent = this._ViewManager.CurrentView.Viewer.VisibleExtent;
            this.SetupEditorStyle();
        }

        private void _MapItButton_Click(object sender, EventArgs e)
        {
            try
            {

                // Converts the viewer's center to WGS coordinates, scales them from radians to
                // degrees, and opens Google Maps at that latitude and longitude with a two-digit
                // zoom.
                VELVATECPoint mapPoint = (VELVATECPoint)this._Viewer.Center;
                VELVATECPoint LatLong = (VELVATECPoint)this._Viewer.CS.ToWGS(mapPoint);
                LatLong.X *= TatukUtils.RADIANS_TO_DEGREES;
                LatLong.Y *= TatukUtils.RADIANS_TO_DEGREES;

                // en-US formatting keeps the decimal point a period whatever the user's locale;
                // for example, -84.25 is formatted as "-084.250000".
                CultureInfo invariantCulture = CultureInfo.GetCultureInfo("en-US");

                Process.Start(string.Format("http://maps.google.com/maps?hl=en&ie=UTF8&ll={0},{1}&z={2}", LatLong.Y.ToString("000.000000", invariantCulture.NumberFormat), LatLong.X.ToString("000.000000", invariantCulture.NumberFormat), GoogleAPIUtils.CalculateZoomLevel(_Viewer).ToString("00", invariantCulture.NumberFormat)));
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
       
      
        /// <summary>
        /// Raised both for the button that becomes checked and for the one that is cleared; only
        /// the checked one changes the mode, and every mode change puts the viewer back into
        /// Select.
        /// </summary>
        private void _MapSelectionMode_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton rbutton = (RadioButton)sender;
                if (rbutton.Checked)
                {
                    // Tags are "1", "2" and "3", so "3" becomes MapEditMode value 3.
                    short mode = short.Parse(rbutton.Tag.ToString());
                    this._MapSelectionMode = (MapEditMode)mode;
                    rbutton.BackColor = Color.DodgerBlue;
                    this._Viewer.Mode = DRAROVEL_ViewerMode.Select; 
                }
                else
                {
                    rbutton.BackColor = SystemColors.Control;
                }    

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Picks the action by comparing sender with each button field. Delete, Merge, New PR and
        /// Set PR do nothing unless the mode is EditExisting and _PickNewShape is set, and any
        /// other button reaches the final throw, whose message DisplayException shows.
        /// </summary>
        private void MapToolBar_Button_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == this._SelectButton)
                {                   
                    if (this._InEdit)
                    {
                        this._Viewer.Mode = DRAROVEL_ViewerMode.Edit;    
                    }
                    else
                    {
                        this._Viewer.Mode = DRAROVEL_ViewerMode.Select; 
                    }
                    
                    this.SetMapModeToolbarButtons();
                }
                else if (sender == this._PanButton)
                {
                    this._Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                    this.SetMapModeToolbarButtons();
                }
                else if (sender == this._ZoomButton)
                {
                    this._Viewer.Mode = DRAROVEL_ViewerMode.Zoom;
                    this.SetMapModeToolbarButtons();
                }
                else if (sender == this._ZoomExButton)
                {
                    this._Viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;
                    this.SetMapModeToolbarButtons();

                }
                else if (sender == this._ZoomOutButton)
                {
                    this.ZoomOut();
                }
                else if (sender == this._ZoomToFullExtentButton)
                {
                    this.ZoomtoFullExtent();      
                }
                else if (sender == this._UndoButton)
                {
                    // Undo and Redo repaint the whole visible extent, because the changed shape's
                    // bounds are not known here.
                    if (this._Viewer.Editor.CanUndo)
                    {
                        this._Viewer.Editor.Undo();
                        this._Viewer.InvalidateExtent(this._Viewer.VisibleExtent);
                    }
                }
                else if (sender == this._RedoButton)
                {
                    if (this._Viewer.Editor.CanRedo)
                    {
                        this._Viewer.Editor.Redo();
                        this._Viewer.InvalidateExtent(this._Viewer.VisibleExtent);
                    }
                }
                
                else if (sender == this._DeleteShapeButton)
                {
                    if (_MapSelectionMode == MapEditMode.EditExisting && this._PickNewShape)
                    {
                        if (MessageBox.Show((IWin32Window)this, "Delete Current FW Segment and all data associated with it from the Database?", "Delete Current FW Segment?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            return;
                        }
                        this.DeleteFrameworkSegment();
                    }
                }
               
                else if (sender == this._ChangeWindingButton)
                {
                    this._Viewer.Editor.ChangeWinding();
                }
                else if (sender == this._SaveMapButton)
                {
                    this.SaveMapEdits();
                }
                else if (sender == this._CancelMapButton)
                {
                    // Cancel drops the other shape and the editor's working shape, then ends the
                    // edit.
                    this._OtherShape = null;

                    _Viewer.Editor.DeleteShape();
                    this.EndEdit();
                    
                }
                else if (sender == this._MergeShapeButton)
                {
                    if (_MapSelectionMode == MapEditMode.EditExisting && this._PickNewShape)
                    {
                        if (MessageBox.Show((IWin32Window)this, "Merge Current FW Segment with the next shape?", "Merge Current FW Segment?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            return;
                        }
                        this._MergeShape = true;
                    }
                }
                else if (sender == this._NewPRButton)
                {
                    if (_MapSelectionMode == MapEditMode.EditExisting && this._PickNewShape)
                    {
                        if (MessageBox.Show((IWin32Window)this, "Define Current FW Segment and all Ascending Segments as a new PR?", "Define Current FW Segment as New PR?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            return;
                        }
                        // The new PR number comes from GenerateNewID for the PRNo column of
                        // FW_FWSegMst; the current segment and the segments that ascend from it
                        // are moved to that number.
                        int desiredPRNo = GenerateNewID("FW_FWSegMst", "PRNo");
                        this.UpdatePRtoNewPR(desiredPRNo);
                        this.EndEdit();
                    }
                }
                else if (sender == this._SetPRButton)
                {
                    if (this._MapSelectionMode == MapEditMode.EditExisting && this._PickNewShape)
                    {
                        // The prompt starts with the segment's current PR number; after the user
                        // enters a number, the update runs only if PRExists says no segment uses
                        // it yet.
                        string prEntry = this._FWSegment.PRNo.ToString();

                        if (InputBoxForm.Show("Enter desired PR Number", "Set current and all ascending records to a PR number?", 
                            this._FWSegment.PRNo.ToString(), ref prEntry) == DialogResult.Cancel)
                        {
                            return;
                        }

                        int desiredPrNo = int.Parse(prEntry); // user may have entered any random chars in input box.

                        if (this.PRExists(desiredPrNo))
                        {
                            MessageBox.Show(string.Format("PR number {0} already exists. Unable to set to desired PR.", desiredPrNo),
                                "PR number exists", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        this.UpdatePRtoNewPR(desiredPrNo);
                        this.EndEdit();
                    }
                }
                else
                {
                    throw new NotImplementedException("Unknown map-mode button has been pressed.");
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Flips each layer on its own rather than setting them all to one value, so layers that
        /// start with different visibility swap states. Snap shapefiles, scratch layers and
        /// intersection layers are not affected.
        /// </summary>
        private void _ToggleRoad_Click(object sender, EventArgs e)
        {
            foreach (RSMapLayer layer in this._MapLayers)
            {
                layer.Visible = !layer.Visible;     
            }
            this._FWSegLayer.Visible = !_FWSegLayer.Visible;
            this._Viewer.Update();
        }

       
        /// <summary>
        /// Keyboard shortcuts: A selects or edits depending on whether a segment is being picked, S
        /// pans, D zooms in, and Q cycles the snap layer, but only while the editor is editing.
        /// </summary>
        private void _Viewer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A)
            {
                // Select mode is used while there is no segment yet or a new one must be picked;
                // otherwise A goes straight to Edit.
                if (this._FWSegment == null || this._PickNewShape)
                {
                    this._Viewer.Mode = DRAROVEL_ViewerMode.Select;
                }
                else
                {
                    this._Viewer.Mode = DRAROVEL_ViewerMode.Edit;
                }
                this.SetMapModeToolbarButtons();
            }
            else if (e.KeyCode == Keys.S)
            {
                this._Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                this.SetMapModeToolbarButtons();
            }
            else if (e.KeyCode == Keys.D)
            {
                this._Viewer.Mode = DRAROVEL_ViewerMode.ZoomEx;
                this.SetMapModeToolbarButtons();

            }
            else if (e.KeyCode == Keys.Q)
            {
                if (this._Viewer.Editor.InEdit)
                {
                    this.ToggleSnapLayer();
                }
            }
        }


        

        /// <summary>
        /// Cycles the editor's snap target between the framework segment layer and the visible
        /// external shapefiles. Each press away from the segment layer advances one step through
        /// _SnapLayers and wraps to index 0 after the last. The next press returns to the segment
        /// layer. With two shapefiles the order is: segments, shapefile 0, segments, shapefile 1,
        /// segments, shapefile 0. If no shapefile was visible at construction, _SnapLayers is empty
        /// and the snap target stays on the segment layer.
        /// </summary>
        private void ToggleSnapLayer()
        {
            if (this._Viewer.Editor.SnapLayer == (DRAROVEL_LayerVector)this._FWSegLayer.DRAROVELLayer)
            {
                // With no shapefile to switch to, the segment layer stays the snap target.
                if (this._SnapLayers.Count == 0)
                {
                    return;
                }
                if (this._CurrentSnapLayerIndex == this._SnapLayers.Count - 1)
                {
                    this._Viewer.Editor.SnapLayer = this._SnapLayers[0]; 
                    this._OtherSnapLayer = this._SnapLayers[0];  
                    this._CurrentSnapLayerIndex = 0;
                }
                else
                {
                    this._Viewer.Editor.SnapLayer = this._SnapLayers[this._CurrentSnapLayerIndex + 1];  
                    this._CurrentSnapLayerIndex += 1;
                    this._OtherSnapLayer = this._SnapLayers[this._CurrentSnapLayerIndex];  
                }
            }
            else
            {
                // Any snap target other than the segment layer, including a shapefile, is replaced
                // by the segment layer on this press.
                this._Viewer.Editor.SnapLayer = (DRAROVEL_LayerVector)this._FWSegLayer.DRAROVELLayer;      
            }
        }
        /// <summary>
        /// In split mode with the viewer in Edit, a press clears earlier scratch edits and starts a
        /// new split line whose single point is the pressed location in map coordinates.
        /// </summary>
        private void _Viewer_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (this._MapSelectionMode == MapEditMode.SplitSegment)
                {
                    if (this._Viewer.Mode == DRAROVEL_ViewerMode.Edit)
                    {
                        this._ScratchMapLayer.DRAROVELLayer.RevertAll();
                        this._SplitLine = (DRAROVEL_ShapeArc)_ScratchMapLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                        this._SplitLine.AddPart();

                        DRAROVEL_Point point = this._Viewer.ScreenToMap(new Point(e.X, e.Y));
                        // The extent lock is held only around AddPoint and released straight after
                        // it.
                        this._SplitLine.Lock(DRAROVEL_Lock.Extent);
                        this._SplitLine.AddPoint(point);
                        this._SplitLine.Unlock();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
    }
}
