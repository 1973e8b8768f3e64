/*
 * Shows a docked secondary map that mirrors the current view of the supplied module managers and
 * keeps its selection in step with theirs. The constructor builds the toolbar and the lazily
 * created viewer. Layers are loaded once, by SetupMiniMapViewer, which runs on Shown or on the
 * first EnsureShapeVisible call, whichever comes first. _MiniMapSetup guards that single run.
 * Setup subscribes to the module managers' asset and legend events and to the shape notifier, and
 * the Disposed handler removes those subscriptions. Clicks and tools here are reported outward
 * through the ShapeSelected, DeleteModuleSelection and ToolInformationClick events.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using Exception = System.Exception;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
	public class NetworkMiniMapForm : RSLDCBaseDockableForm
	{
		#region Fields

		/// <summary>
		/// Tracks the layer of the module chosen through the shape notifier, so that its selections
		/// can be cleared when another module's layer takes its place.
		/// </summary>
		private BuiltinMapLayer _CurrentLayer;

		/// <summary>
		/// Holds one layer per module, in the order of _Modules. It stays null until
		/// SetupMiniMapViewer finishes, so every lookup into it depends on setup having run.
		/// </summary>
		private List<BuiltinMapLayer> _Layers;

		private ToolStrip _MapToolStrip;

		/// <summary>
		/// Wraps EnsureShapeVisible. While it is suppressed, the sync work is handed to it instead
		/// of being run at once. The same instance is shared with MapEditorTools.
		/// </summary>
		private readonly EnsureShapeVisibleEventSuppressor _EnsureShapeVisibleEventSuppressor;

		/// <summary>
		/// Stores the module managers of the RoadSoft viewer.
		/// </summary>
		private readonly IEnumerable<EntityMirrorRoadsoftModuleManager> _Modules;

		private SelectedShapeNotifier _ShapeNotifier;

		private DRAROVEL_ViewerWnd _Viewer;

		/// <summary>
		/// Set to true before SetupMiniMapViewer is called, so that Shown and EnsureShapeVisible
		/// together trigger setup only once.
		/// </summary>
		private bool _MiniMapSetup;

	    /// <summary>
	    /// Coordinate system given to the viewer when it is created. SetupMiniMapViewer replaces it
	    /// with the EPSG code of the first module's view.
	    /// </summary>
	    private static readonly DRAROVEL_CSUnknownCoordinateSystem _DrarovelCSUnknownCoordinateSystem2 = new DRAROVEL_CSUnknownCoordinateSystem
	        {
	            DescriptionEx = null,
	            ReversedCoordinates = false
	        };

        #endregion

        #region Constructor

        /// <summary>
        /// The notifier is stored straight into the field, so no handler is attached here;
        /// SetupMiniMapViewer makes that subscription. The viewer is created inside
        /// InitializeComponent, but no map layers exist until setup runs.
        /// </summary>
        public NetworkMiniMapForm(IEnumerable<EntityMirrorRoadsoftModuleManager> modules, SelectedShapeNotifier shapeNotifier)
		{
			InitializeComponent();
			Icon = Properties.Resources.map_edit;
			_Modules = modules;
			_EnsureShapeVisibleEventSuppressor = new EnsureShapeVisibleEventSuppressor(EnsureShapeVisible);
			_ShapeNotifier = shapeNotifier;
			Shown += NetworkMiniMapForm_Shown;
			Disposed += NetworkMiniMapForm_Disposed;
		}

		#endregion

		#region Properties

		public string PersistString => GetPersistString();

		private BuiltinMapLayer CurrentLayer
		{
			get { return _CurrentLayer; }
			// Selections are cleared only when the layer really changes and a previous layer
			// exists. Assigning the same layer, or assigning the first layer, leaves every
			// selection as it is.
			set
			{
				if (_CurrentLayer != value)
				{
					if (_CurrentLayer != null)
					{
						_CurrentLayer.ClearSelections();
					}

					_CurrentLayer = value;
				}
			}
		}

		private MapEditorTools MapEditorTools { get; set; }

		public ObservableCollection<IToggleableFeature> MapFeatures { get; } = new ObservableCollection<IToggleableFeature>();

		private MapViewerSelectionIndicator MapSelectionController { get; set; }

		private ScratchMapLayer ScratchMapLayer { get; set; }

        private SelectedShapeNotifier ShapeNotifier
        {
            get { return _ShapeNotifier; }

            // Detaches the handler from the old notifier before attaching it to the new one, so
            // only the current notifier drives CurrentLayer.
            set
            {
                if (_ShapeNotifier != null)
                {
                    _ShapeNotifier.SelectedShapeChanged -= _ShapeNotifier_SelectedShapeChanged;
                }

				this._ShapeNotifier = value;

                if (_ShapeNotifier != null)
                {
                    _ShapeNotifier.SelectedShapeChanged += _ShapeNotifier_SelectedShapeChanged;
                }
            }
        }

        /// <summary>
        /// Created on first access, which happens in InitializeComponent, and cached afterwards.
        /// The selection settings here are only defaults; setup overwrites them with those of the
        /// first module layer.
        /// </summary>
        private DRAROVEL_ViewerWnd Viewer
		{
			get
			{
				return _Viewer ?? (_Viewer = new DRAROVEL_ViewerWnd
				{
					AllowDrop = true,
					BackColor = SystemColors.Window,
					BorderStyle = BorderStyle.Fixed3D,
					Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.",
					CS = _DrarovelCSUnknownCoordinateSystem2,
					Cursor = Cursors.Default,
					CursorForDrag = Cursors.Default,
					CursorForEdit = Cursors.Default,
					CursorForSelect = Cursors.Default,
					CursorForUserDefined = Cursors.Default,
					CursorForZoom = Cursors.Default,
					CursorForZoomEx = Cursors.Default,
					Device = DRAROVEL_Device.GDI,
					Dock = DockStyle.Fill,
					FullPaint = true,
					IncrementalPaint = false,
					Location = new Point(0, 0),
					MultiUserMode = DRAROVEL_MultiUser.Default,
					Name = "_Viewer",
					PrinterModeForceBitmap = false,
					PrinterTileSize = 1024,
					PrintFooter = null,
					PrintFooterFont = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, (byte)0),
					PrintFooterFontColor = SystemColors.WindowText,
					PrintSubtitle = null,
					PrintSubtitleFont = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, (byte)0),
					PrintSubtitleFontColor = SystemColors.WindowText,
					PrintTitle = null,
					PrintTitleFont = new Font("Arial", 18F, FontStyle.Bold, GraphicsUnit.Point, (byte)0),
					PrintTitleFontColor = SystemColors.WindowText,
					RotationAngle = 0D,
					ScaleAsFloat = 1D,
					ScaleAsText = "1:1",
					SelectionColor = Color.White,
					SelectionPattern = null,
					Size = new Size(300, 200),
					TabIndex = 4,
					TemporaryScaleInternal = 0D,
					View3D = false,
					ViewportOffset = new Point(0, 0),
					Zoom = 0D,
					ZoomEx = 15.047123889803848D,
					AutoCenter = false,
					SelectionOutlineOnly = true,
					SelectionWidth = -2,
					SelectionTransparency = 50,
					Mode = DRAROVEL_ViewerMode.Select
				});

			}
		}

		#endregion Properties

		#region Public Methods

		/// <summary>
		/// This method synchronizes the current map viewer with the currently
		/// chosen module in RoadSoft.
		/// </summary>
		/// <param name="selectedShapeUID">The UID of the shape that was selected.</param>
		public void EnsureShapeVisible(int selectedShapeUID,
			RoadsoftLayerType layerType)
		{
			// if the minimap still hasn't loaded use that for extra insurance against possible errors
			if (!_MiniMapSetup)
			{
				_MiniMapSetup = true;
				SetupMiniMapViewer();
			}

			// Captures the uid and the layer type so that the same work can run now or later
			// through the suppressor.
			Action viewerSyncAction = () =>
					{
						// get the shape layer that has the shape in question
						var layer =
							_Layers.First(
								bml =>
								bml.RSLayerType == layerType);

						// if the selected shape uid is not at the top of the selected shape
						// uid stack then clear off all selected shapes, otherwise we are
						// probably just selecting a shape that is beneath the currently selected one.
						if (selectedShapeUID != layer.SelectedUIDs.FirstOrDefault())
						{
							// A uid other than the top of the selected stack replaces the whole
							// selection. If the uid is already on top, it is selected again
							// without clearing, so shapes beneath it remain selected.
							layer.ClearSelections();
							layer.SelectShape(selectedShapeUID);
						}
						else
						{
							layer.SelectShape(selectedShapeUID);
						}

						// get the shape we are talking about
						var shape = layer.DRAROVELLayer.GetShape(selectedShapeUID);

						// if it isn't already fully within the viewable extent then zoom
						// to it so that it will be seen
		                var scratchShp = Viewer.VisibleExtent.ToPolygon(ScratchMapLayer);

						// The visible extent becomes a temporary polygon on the scratch layer for
						// the containment test. The code zooms only when the shape lies outside
						// it, and the polygon is deleted and saved away in either case.
						if (!shape.Within(scratchShp))
						{
							layer.ZoomTo(selectedShapeUID, 200);
						}

						// delete the scratch map shape
		                ScratchMapLayer.DeleteShape((int)scratchShp.Uid);

						// save the scratch map layer shape
		                ScratchMapLayer.DRAROVELLayer.SaveAll();
					};

			// While suppressed, the action is stored on the suppressor instead of being run at
			// once.
			if (_EnsureShapeVisibleEventSuppressor.IsSuppressed)
			{
				_EnsureShapeVisibleEventSuppressor.Action = viewerSyncAction;
			}
			else
			{
				viewerSyncAction();
			}
		}

		/// <summary>
		/// Does nothing before setup. It deselects only when the uid is the top of the layer's
		/// selected stack. For example, with stack [12, 7], deselecting 12 works, but deselecting 7
		/// leaves it selected.
		/// </summary>
		public void DeselectShape(int selectedShapeUID, RoadsoftLayerType layerType)
		{
			if (!_MiniMapSetup)
			{
				return;
			}

			// get the shape layer that has the shape in question
			var layer =
				_Layers.First(
				bml =>
				bml.RSLayerType == layerType);

			// if the selected shape uid is at the top of the selected shape
			// uid stack then deselect
			if (selectedShapeUID == layer.SelectedUIDs.FirstOrDefault())
			{
				layer.DeselectShape(selectedShapeUID);
			}
		} 

		#endregion

		#region Initialization

		/// <summary>
		/// The toolbar takes the auto-sized first row of a one-column table, and the viewer fills
		/// the second row. The first read of Viewer here is what creates it.
		/// </summary>
		private void InitializeComponent()
		{
			_MapToolStrip = new ToolStrip
			{
				Dock = DockStyle.None,
				ImageScalingSize = new Size(32, 32),
				Location = new Point(0, 0),
				Name = "_MapToolStrip",
				Padding = new Padding(1),
				Size = new Size(654, 46),
				Stretch = true,
				TabIndex = 8,
				TextDirection = ToolStripTextDirection.Vertical270
			};

			MiniMapTools.AddViewerModes(Viewer, _MapToolStrip);

			Viewer.MouseClick += Viewer_MouseClick;

			TableLayoutPanel layout = new TableLayoutPanel
			{
				Dock = DockStyle.Fill,
				ColumnStyles =
				{
					new ColumnStyle(SizeType.Percent, 100)
				},
				RowStyles =
				{   new RowStyle(SizeType.AutoSize),
					new RowStyle(SizeType.Percent, 100),
				},
				Controls =
				{
					{_MapToolStrip,0,0},
					{Viewer,0,1}
				}
			};

			Controls.Add(layout);

		}
		#endregion

		/// <summary>
		/// Handed to MapEditorTools as a callback. It reports the asset with isNewShape set to
		/// true.
		/// </summary>
		private void SelectNewShapeInModule(RoadsoftLayerType layerType, int assetID)
		{
			bool isNewShape = true;

			OnShapeSelected(new ShapeSelectedEventArgs(layerType, assetID, isNewShape));
		}
		/// <summary>
		/// Callback for the double-click select feature. It reads the shape's "ID" field as the
		/// asset id and repaints only that shape's extent.
		/// </summary>
		private void SelectShapeInModule(BuiltinMapLayer layer, LorlaRel.RENNORIX.DRAROVEL_Shape shp)
		{
			Trace.WriteLine($"Select {shp.Uid} on {layer.Name}");
			OnShapeSelected(new ShapeSelectedEventArgs(layer.RSLayerType, (int)shp.GetField("ID"), false));

			Viewer.InvalidateExtent(shp.Extent);
		}

		public void UpdateViewer()
		{
			Viewer.Update();
		}

		#region Events

		/// <summary>
		/// Switches CurrentLayer to the layer whose type matches the notifier's module. Through the
		/// setter, this clears the previous layer's selections.
		/// </summary>
		void _ShapeNotifier_SelectedShapeChanged(object sender, EventArgs e)
		{
			CurrentLayer = _Layers.First(lr => lr.RSLayerType == _ShapeNotifier.ModuleManager.RSLayerType);
		}

		/// <summary>
		/// The sender is a module layer's legend manager, and the matching layer here is found by
		/// layer type. When that layer has no ParamsList, nothing is done; otherwise its legend is
		/// replaced wholesale and its viewer repainted.
		/// </summary>
		private void LegendListChanged(object sender, ListChangedEventArgs e)
		{
			var extLegend = sender as LegendManager;

			var ml = _Layers.First(layer => layer.RSLayerType == ((BuiltinMapLayer)(extLegend.MapLayer)).RSLayerType);

			if (ml.DRAROVELLayer.ParamsList == null)
			{
				return;
			}

			ml.LegendManager.ClearLegend();
			ml.LegendManager.SetItems(extLegend);
			ml.DRAROVELLayer.Viewer.Update();
		}

		/// <summary>
		/// Removes each handler that setup attached to the module managers, so they stop calling
		/// into this form, and drops this form's own event subscribers. Errors are displayed rather
		/// than rethrown.
		/// </summary>
		private void NetworkMiniMapForm_Disposed(object sender, EventArgs e)
		{
			try
			{
				MapSelectionController.Dispose();

				foreach (var module in _Modules)
				{
					module.AssetDeleted -= this.Manager_AssetDeleted;
					module.AssetLocationEdited -= this.Manager_AssetLocationEdited;
					module.MapLayer.LegendManager.ListChanged -= LegendListChanged;
				}

				this._ShapeNotifier.SelectedShapeChanged -= _ShapeNotifier_SelectedShapeChanged;

				this.Viewer.MouseClick -= Viewer_MouseClick;

				ToolInformationClick = null;
				DeleteModuleSelection = null;
				ShapeSelected = null;

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}

		private void NetworkMiniMapForm_Shown(object sender, EventArgs e)
		{
			try
			{
				// if the viewer hasn't loaded then do it now
				if (!_MiniMapSetup)
				{
					_MiniMapSetup = true;
					SetupMiniMapViewer();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}

		/// <summary>
		/// This method sets up the view in this mini map to behave and look
		/// like the current view in RoadSoft.
		/// </summary>
		private void SetupMiniMapViewer()
		{
			// This is where the notifier passed to the constructor first gets its handler.
			ShapeNotifier.SelectedShapeChanged += _ShapeNotifier_SelectedShapeChanged;

			// Set minimap CS to that of the RoadSoft module
			Viewer.SetCSByEPSG(_Modules.First().ViewManager.CurrentView.Viewer.CS.EPSG);
            			
			// Only visible external file layers are copied. Each one is reloaded from its file, so
			// this viewer gets its own layer instance rather than the module view's instance.
			foreach (var mapLayer in _Modules.First().ViewManager.CurrentView.MapLayers.Where(rl => rl is ExternalFileMapLayer))
			{
				if (mapLayer.Visible)
				{
					var extFileLayer = (ExternalFileMapLayer)mapLayer;
                    extFileLayer = ExternalFileMapLayer.Load(extFileLayer.Filename);
                    if (extFileLayer.Type != LayerType.Raster)
					{
						extFileLayer.DRAROVELLayer.SetCSByEPSG(Viewer.CS.EPSG);
					}

					// Match the currently open RoadSoft map on the Mini Map
					extFileLayer.DRAROVELLayer.CachedPaint = false;
					extFileLayer.DRAROVELLayer.IncrementalPaint = false;

					extFileLayer.AddLayerToViewer(Viewer);
				}
			}

			// We need the roads for reference when showing sidewalks or
			// whatnot
			var roadModule = BuiltinMapLayer.Load(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road);
			// The road layer is always added, whichever modules are present.
			roadModule.DRAROVELLayer.SetCSByEPSG(Viewer.CS.EPSG);
			roadModule.AddLayerToViewer(Viewer);

			// Add the load shown layers into the map				
			var layers = new List<BuiltinMapLayer>();

			// Each module gets a freshly loaded layer of its type. That layer is styled from the
			// module's own layer and subscribed to its legend changes.
			foreach (var module in _Modules)
			{
				// load the module's map layer
				var layer = BuiltinMapLayer.Load(module.RSLayerType);
				layer.DRAROVELLayer.SetCSByEPSG(Viewer.CS.EPSG);

				// copy the vector paramters from the RoadSoft layer
				var parms = layer.VectorParameters;
				// The module layer's vector parameters are copied into this layer's parameters,
				// for this layer's vector types.
				module.MapLayer.VectorParameters.CopyValuesTo(ref parms, layer.VectorTypes);
				layer.LegendManager.SetItems(module.MapLayer.LegendManager);
				module.MapLayer.LegendManager.ListChanged += LegendListChanged;

				layer.SynchronizeSelectionWithDatabase = false;

				layers.Add(layer);

				// add layer to the viewer
				layer.AddLayerToViewer(Viewer);
			}

			// Added after the module layers. EnsureShapeVisible draws its temporary extent
			// polygons here.
			ScratchMapLayer = new ScratchMapLayer();
			ScratchMapLayer.AddLayerToViewer(Viewer);

			// The selection look comes from the first module layer. This requires at least one
			// module, since First throws on an empty sequence.
			Viewer.SelectionColor = layers.First().SelectionColor;
			Viewer.SelectionWidth = (int)layers.First().SelectionWidth;
			Viewer.SelectionTransparency = (int)layers.First().SelectionOpacity;
			Viewer.SelectionOutlineOnly = layers.First().SelectionOutlineOnly;

			var roadsoftImageProvider = _Modules.First().DBSet.ShapeLayer.ImageProvider;

			// create the tools and add them to the tool strip
			var helpInformationImage = roadsoftImageProvider.GetImage(new ImageTagStack(ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Help));
			var showInformationButton = new ToolStripButton()
			 {
				 Checked = true,
				 CheckState = CheckState.Checked,
				 Image = helpInformationImage,
				 ImageTransparentColor = Color.Magenta,
				 Margin = new Padding(4, 4, 4, 4),
				 Name = "showInformation",
				 Size = new Size(36, 36),
				 ToolTipText =
					 "Show Map Tool Instructions"
			 };
			showInformationButton.Click += ShowInformation_Click;

			_MapToolStrip.Items.Add(showInformationButton);

			var selectShapeImage = roadsoftImageProvider.GetImage(new ImageTagStack(RoadsoftMapTags.MapSelect));
			// Double-clicking a shape on any of these layers calls SelectShapeInModule.
			var featureSelect = Viewer.DoubleClickModuleSelect(layers, SelectShapeInModule, selectShapeImage);
			MapFeatures.Add(featureSelect);

			// From here on, handlers that search _Layers can find the mini map layers.
			_Layers = layers;

			// create the object that will synchronize the selections between
			// RoadSoft and the TatukViewer
			MapSelectionController = new MapViewerSelectionIndicator(Viewer,
																	 _Modules.Select(mod => mod.MapLayer),
																	 MapFeatures,
																	 _Modules.First().DBSet.ShapeLayer.ImageProvider);

			// get the image for the delete tool
			var deleteImage = roadsoftImageProvider.GetImage(new ImageTagStack(ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Delete));

			// create the delete button
			var deleteModuleButton = new System.Windows.Forms.ToolStripButton
			{
				Checked = true,
				CheckState = System.Windows.Forms.CheckState.Checked,
				Image = deleteImage,
				ImageTransparentColor = System.Drawing.Color.Magenta,
				Margin = new System.Windows.Forms.Padding(4),
				Name = "_Delete",
				Size = new System.Drawing.Size(36, 36),
				ToolTipText = "Delete Current Module Selection"
			};

			// Raises DeleteModuleSelection, and shows any exception thrown by its subscribers.
			deleteModuleButton.Click += (s, args) =>
			{
				try
				{
					OnDeleteModuleSelection();

				}
				catch (Exception exp)
				{
					CommonUtils.DisplayException(exp);
				}
			};

			_MapToolStrip.Items.Add(deleteModuleButton);

			// These subscriptions are removed in NetworkMiniMapForm_Disposed.
			foreach (var module in _Modules)
			{
				module.AssetDeleted += this.Manager_AssetDeleted;
				module.AssetLocationEdited += Manager_AssetLocationEdited;
			}

			// create and add map editing tools
			MapEditorTools = new MapEditorTools(Viewer, MapSelectionController,
												_Modules, _Layers, _MapToolStrip, ShapeNotifier, _EnsureShapeVisibleEventSuppressor,
											MapFeatures, SelectNewShapeInModule);

			// Callers have already set this flag; setting it again keeps it true whatever path
			// reached setup.
			this._MiniMapSetup = true;
		}

		#endregion


		/// <summary>
		/// Raises ToolInformationClick, and shows any exception thrown by its subscribers.
		/// </summary>
		private void ShowInformation_Click(object sender, EventArgs e)
		{
			try
			{
				OnToolInformationClick();
			}
			catch (Exception exp)
			{
				CommonUtils.DisplayException(exp);
			}
		}

		public event EventHandler ToolInformationClick;

		/// <summary>
		/// The layer is found by the sending manager's layer type and reverted. A failed revert is
		/// displayed, but the steps after it still run: the selection is replaced by the manager's
		/// currently selected entity, the indicator is cleared, and the viewer is repainted.
		/// </summary>
		private void Manager_AssetLocationEdited(object sender, EventArgs e)
		{
			var manager = (EntityMirrorRoadsoftModuleManager)sender;
			var layer =
				_Layers.First(
					lr =>
					lr.RSLayerType == manager.RSLayerType);


			try
			{
				layer.DRAROVELLayer.RevertAll();

			}
			catch (Exception exp)
			{
				CommonUtils.DisplayException(exp);
			}

			int selectedShapeUID = manager.ModuleSelectionManager.Selection.Entity.UID;
			// clear the current shape and select the new one
			layer.ClearSelections();
			layer.SelectShape(selectedShapeUID);

			MapSelectionController.ClearSelections(true);

			Viewer.Update();
		}

		/// <summary>
		/// Same as the edit handler, except that nothing is reselected afterward.
		/// </summary>
		private void Manager_AssetDeleted(object sender, EventArgs e)
		{
			var manager = (EntityMirrorRoadsoftModuleManager)sender;
			var layer =
				_Layers.First(
					lr =>
					lr.RSLayerType == manager.RSLayerType);

			try
			{
				layer.DRAROVELLayer.RevertAll();
			}
			catch (Exception exp)
			{
				CommonUtils.DisplayException(exp);
			}

			MapSelectionController.ClearSelections(true);

			Viewer.Update();
		}


		private void Viewer_MouseClick(object sender, MouseEventArgs e)
		{
		}

		public event EventHandler DeleteModuleSelection;

		/// <summary>
		/// The handler is copied to a local before invoking it, so a concurrent unsubscribe cannot
		/// null it between the check and the call.
		/// </summary>
		protected virtual void OnDeleteModuleSelection()
		{
			EventHandler handler = DeleteModuleSelection;
			handler?.Invoke(this, EventArgs.Empty);
		}

		public event EventHandler<ShapeSelectedEventArgs> ShapeSelected;

		/// <summary>
		/// Raised both for double-click selections (isNewShape false) and for shapes created by the
		/// editing tools (isNewShape true).
		/// </summary>
		protected virtual void OnShapeSelected(ShapeSelectedEventArgs e)
		{
			ShapeSelected?.Invoke(this, e);
		}

		protected virtual void OnToolInformationClick()
		{
			EventHandler handler = ToolInformationClick;
			handler?.Invoke(this, EventArgs.Empty);
		}
	}
}
