/*
 * Hosts a map inside its own dock panel, together with the tool windows around it: viewer, layers
 * list, legend, minimap, selection info, spatial selection, measure tool and zoom-to-jurisdiction.
 * Each tool window is created on first read of its property, and its backing field is reset to
 * null when it closes, so the next read builds a fresh one. The viewer form raises request events,
 * and this form answers them by showing the matching tool window in the panel, printing, or
 * opening a module. The dock layout is read from settings XML on Load, or later on the view
 * manager's show request, with a built-in layout as fallback. On dispose the layout is written
 * back to settings if the form was shown and no reset was requested.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1SuperTooltip;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.DockPanelSuite;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using RoadsoftModuleTypeLegacy = DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleTypeLookup.RoadsoftModule;
using DALRINOR.WinForms.Controls;
using Microsoft.SqlServer.MessageBox;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Map
{
	//  ===============================================================================
	/// <summary>
	///   Class for form for managing a Roadsoft Map.
	/// </summary>
	public class MapDockParentForm
		: RSLDCBaseDockableForm
	{
		/// <summary>
		/// Shared source of the current view, map mode and selection. It is passed to tool windows
		/// in their constructors, so it must be set before Load and before any lazy property is
		/// first read. Windows created earlier keep the manager they were built with.
		/// </summary>
		private ViewManager _ViewManager;

		/// <summary>
		/// Backing fields for the lazily created tool windows. Null means the window has not been
		/// built yet or has closed; the matching property builds a new one on next read.
		/// </summary>
		private MapViewerForm			_MapViewerForm;
		private MapLayersForm			_MapLayersForm;
		private ZoomToJurisdictionForm	_ZoomToJurisdictionForm;
		private LegendForm				_LegendForm;
		private MiniMapForm				_MiniMapForm;
		private SelectionInfoForm		_SelectionInfoForm;
		private SpatialSelectionForm	_SpatialSelectionForm;
		private MeasureToolForm			_MeasureToolForm;
		private MapAnnotationListForm	_MapAnnotationListForm;

		/// <summary>
		/// Window size and position, loaded from settings in Form_Load. Form_Shown subscribes to
		/// it, so Load must have set it first.
		/// </summary>
		private FormState _FormState;
		/// <summary>
		/// Set only in Form_Shown. Dispose saves the dock layout only when this is true, so a form
		/// that never appeared cannot overwrite the saved layout with its empty panel.
		/// </summary>
		private bool _DidTheFrigginThingActuallyShow;
		/// <summary>
		/// Set once a saved or default layout has been loaded into the dock panel. The view
		/// manager's show request then skips loading it a second time.
		/// </summary>
		private bool _DockStateApplied;
		/// <summary>
		/// Set by ResetDockWindowState. Dispose then skips saving the layout, so the cleared
		/// setting stays empty and the next start uses the built-in layout.
		/// </summary>
		private bool _ResettingDockState;

		private IContainer	components;
		private DockPanel	_DockPanel;

		private C1SuperTooltip _SuperTooltip;
		private C1SuperTooltip c1SuperTooltip1;

		#region Private Control Properties - Lazy-Instantiators

		/// <summary>
		/// Built on first read with the current view manager. The FormClosed handler clears the
		/// field directly, so a closed legend is rebuilt on next access rather than reused.
		/// </summary>
		private LegendForm LegendForm
		{
			get
			{
				if (this._LegendForm == null)
				{
					this.LegendForm = new LegendForm(_ViewManager);
					_LegendForm.FormClosed += (foo, ee) =>
					                          {
					                          	this._LegendForm = null;
					                          };
				}
				return this._LegendForm;
			}
			// The setter only swaps the reference and never disposes the previous form. Callers
			// such as ApplyDefaultDockPanelState and Dispose dispose it themselves before
			// assigning null.
			set
			{
				if (this._LegendForm != value)
				{
					LegendForm oldForm = this._LegendForm;
					this._LegendForm = value;
					LegendForm newForm = this._LegendForm;
				}
			}
		}

		/// <summary>
		/// Built without the view manager. Form_Load wires it up afterwards through
		/// InitializeLayersList.
		/// </summary>
		private MapLayersForm MapLayersForm
		{
			get
			{
				if (this._MapLayersForm == null)
				{
					this.MapLayersForm = new MapLayersForm();
					_MapLayersForm.FormClosed += (foo, ee) =>
					                            {
					                            	this._MapLayersForm = null;
					                            };
				}
				return this._MapLayersForm;
			}
			set
			{
				if (this._MapLayersForm != value)
				{
					MapLayersForm oldForm = this._MapLayersForm;
					this._MapLayersForm = value;
					MapLayersForm newForm = this._MapLayersForm;
				}
			}
		}

		/// <summary>
		/// Built through the setter, so every new viewer is wired to the eight request handlers
		/// below before it is returned.
		/// </summary>
		public MapViewerForm MapViewerForm
		{
			get
			{
				if (this._MapViewerForm == null)
				{
					this.MapViewerForm = new MapViewerForm();
                    _MapViewerForm.FormClosed += (foo, ee) =>
					                            {
                                                    this._MapViewerForm = null;
					                            };
				}
                return this._MapViewerForm;
			}
			// Detaches all eight request events from the previous viewer before replacing it, then
			// attaches them to the new one. Assigning null in Dispose therefore leaves no handlers
			// pointing back at this form.
			set
			{
			    if (_MapViewerForm != null)
			    {
                    _MapViewerForm.MiniMapRequest -= _MapViewerForm_MiniMapRequest;
                    _MapViewerForm.LayerPropertiesFormRequest -= _MapViewerForm_LayerPropertiesFormRequest;
                    _MapViewerForm.LegendRequest -= _MapViewerForm_LegendRequest;
                    _MapViewerForm.SelectionInfoFormRequest -= _MapViewerForm_SelectionInfoFormRequest;
                    _MapViewerForm.ViewModuleRequest -= _MapViewerForm_ViewModuleRequest;
                    _MapViewerForm.ZoomToJurisdictionRequest -= _MapViewerForm_ZoomToJurisdictionRequest;
                    _MapViewerForm.PrintMapRequest -= _MapViewerForm_PrintMapRequest;
                    _MapViewerForm.SpatialSelectRequest -= _MapViewerForm_SpatialSelectRequest;
			    }

			    this._MapViewerForm = value;

				if (this._MapViewerForm != null)
				{
                    _MapViewerForm.MiniMapRequest += _MapViewerForm_MiniMapRequest;
                    _MapViewerForm.LayerPropertiesFormRequest += _MapViewerForm_LayerPropertiesFormRequest;
                    _MapViewerForm.LegendRequest += _MapViewerForm_LegendRequest;
                    _MapViewerForm.SelectionInfoFormRequest += _MapViewerForm_SelectionInfoFormRequest;
                    _MapViewerForm.ViewModuleRequest += _MapViewerForm_ViewModuleRequest;
                    _MapViewerForm.ZoomToJurisdictionRequest += _MapViewerForm_ZoomToJurisdictionRequest;
                    _MapViewerForm.PrintMapRequest += _MapViewerForm_PrintMapRequest;
                    _MapViewerForm.SpatialSelectRequest += _MapViewerForm_SpatialSelectRequest;
				}
			}
		}

		/// <summary>
		/// Same lazy pattern as the other tool windows. It is first shown from
		/// _ViewManager_PropertyChanged when the map enters measuring mode.
		/// </summary>
		private MeasureToolForm MeasureToolForm
		{
			get
			{
				if (this._MeasureToolForm == null)
				{
					this.MeasureToolForm = new MeasureToolForm(_ViewManager);
                    _MeasureToolForm.FormClosed += (foo, ee) =>
					                            {
                                                    this._MeasureToolForm = null;
					                            };
				}
                return this._MeasureToolForm;
			}
			set
			{
				if (this._MeasureToolForm != value)
				{
					MeasureToolForm oldForm = this._MeasureToolForm;
					this._MeasureToolForm = value;
					MeasureToolForm newForm = this._MeasureToolForm;
				}
			}
		}

		/// <summary>
		/// Unlike the other getters, this one assigns the field directly rather than through the
		/// setter.
		/// </summary>
		private MiniMapForm MiniMapForm
		{
			get
			{
				if (this._MiniMapForm == null)
				{
					this._MiniMapForm = new MiniMapForm(_ViewManager);
                    // Every close attempt is cancelled. Answering Yes only hides the window, so
                    // the same instance and its state come back when the minimap is requested
                    // again.
                    _MiniMapForm.FormClosing += (s, e) =>
    				                        {
    				                        	DialogResult rslt = MessageBox.Show("Are you sure you want to close the Minimap?", "Close Minimap?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
    				                        	e.Cancel = true;
    				                        	if (rslt == DialogResult.Yes)
    				                        		_MiniMapForm.Hide();
    				                        };
                    // As with the other tool windows, a close that does complete clears the field
                    // so the next read builds a new minimap.
                    _MiniMapForm.FormClosed += (foo, ee) =>
    				                        {
                                                 this._MiniMapForm = null;
    				                        };
                    
				}
                return this._MiniMapForm;
			}
			set
			{
				if (this._MiniMapForm != value)
				{
					MiniMapForm oldForm = this._MiniMapForm;
					this._MiniMapForm = value;
					MiniMapForm newForm = this._MiniMapForm;
				}
			}
		}

		/// <summary>
		/// Same lazy pattern. The default layout shows it docked at the bottom of the panel.
		/// </summary>
		private SelectionInfoForm SelectionInfoForm
		{
			get
			{
				if (this._SelectionInfoForm == null)
				{
					this.SelectionInfoForm = new SelectionInfoForm(_ViewManager);
                    _SelectionInfoForm.FormClosed += (foo, ee) =>
					                            {
                                                    this._SelectionInfoForm = null;
					                            };
				}
                return this._SelectionInfoForm;
			}
			set
			{
				if (this._SelectionInfoForm != value)
				{
					SelectionInfoForm oldForm = this._SelectionInfoForm;
					this._SelectionInfoForm = value;
					SelectionInfoForm newForm = this._SelectionInfoForm;
				}
			}
		}

		/// <summary>
		/// Same lazy pattern. _MapViewerForm_SpatialSelectRequest fills it with a new
		/// SpatialMapSelection each time it is shown.
		/// </summary>
		private SpatialSelectionForm SpatialSelectionForm
		{
			get
			{
				if (this._SpatialSelectionForm == null)
				{
					this.SpatialSelectionForm = new SpatialSelectionForm(_ViewManager);
                    _SpatialSelectionForm.FormClosed += (foo, ee) =>
					                            {
                                                    this._SpatialSelectionForm = null;
					                            };
				}
                return this._SpatialSelectionForm;
			}
			set
			{
				if (this._SpatialSelectionForm != value)
				{
					SpatialSelectionForm oldForm = this._SpatialSelectionForm;
					this._SpatialSelectionForm = value;
					SpatialSelectionForm newForm = this._SpatialSelectionForm;
				}
			}
		}

		#endregion		Private Control Properties - Lazy-Instantiators

		#region Public Control Properties - Pass-Throughs for Encapsulation Sake

		/// <summary>
		/// Reading this builds and wires the viewer form if none exists yet.
		/// </summary>
		public DRAROVEL_ViewerWnd Viewer
		{
			get
			{
				return MapViewerForm.Viewer;
			}
		}

		public ViewManager ViewManager
		{
			[DebuggerStepThrough]
			get
			{
				return _ViewManager;
			}
			// Moves the PropertyChanged and show-forms subscriptions from the old manager to the
			// new one. Assigning null in Dispose detaches both. Tool windows that already exist
			// are not rebuilt.
			set
			{
				if (_ViewManager != null)
				{
					_ViewManager.PropertyChanged -= _ViewManager_PropertyChanged;
					_ViewManager.ShowMapFormsEventHandler -= _ViewManager_ShowMapFormsRequest;
				}

				_ViewManager = value;

				if (_ViewManager != null)
				{
					_ViewManager.PropertyChanged += _ViewManager_PropertyChanged;
					_ViewManager.ShowMapFormsEventHandler += _ViewManager_ShowMapFormsRequest;
				}
			}
		}

	    /// <summary>
	    /// Brings this form forward. It also loads the dock layout if Form_Load skipped that step
	    /// because of QuickLoad.
	    /// </summary>
	    private void _ViewManager_ShowMapFormsRequest(object sender, EventArgs e)
		{
			Focus();
			if (!_DockStateApplied)
                ApplySavedDockPanelState();
		}

		/// <summary>
		/// Same lazy pattern. It is shown only on the viewer's ZoomToJurisdictionRequest or when a
		/// saved layout contains it.
		/// </summary>
		private ZoomToJurisdictionForm ZoomToJurisdictionForm
		{
			get
			{
				if (this._ZoomToJurisdictionForm == null)
				{
					this.ZoomToJurisdictionForm = new ZoomToJurisdictionForm(_ViewManager);
                    _ZoomToJurisdictionForm.FormClosed += (foo, ee) =>
					                            {
                                                    this._ZoomToJurisdictionForm = null;
					                            };
				}
                return this._ZoomToJurisdictionForm;
			}
			set
			{
				if (this._ZoomToJurisdictionForm != value)
				{
					ZoomToJurisdictionForm oldForm = this._ZoomToJurisdictionForm;
					this._ZoomToJurisdictionForm = value;
					ZoomToJurisdictionForm newForm = this._ZoomToJurisdictionForm;
				}
			}
		}

		#endregion		Public Control Properties - Pass-Throughs for Encapsulation Sake

		#region Constructors

		//  ============================================================================
		/// <summary>
		///   Creates the map form parent.
		/// </summary>
		public MapDockParentForm()
		{
			// Builds the dock panel and hooks Load, Shown and KeyDown first, so the theme is
			// applied to a panel that already exists.
			InitializeComponent();
			ThemeUtils.SetDockPanelGlobalTheme(this);
		}

		#endregion	Constructors

		#region Control Event Handlers

		//  ============================================================================
		/// <summary>
		///   Handles form closing event
		/// </summary>
        // ReSharper disable unused parameter
        private void Form_Closing(object sender, FormClosingEventArgs e)
        // ReSharper restore unused parameter
        {
        }

        // ReSharper disable unused parameter
        private void Form_KeyDown(object sender, KeyEventArgs e)
        // ReSharper restore unused parameter
		{
			// KeyPreview is set in the designer, so these keys reach this form even when a docked
			// child has focus. Ctrl+arrow pans the current view one step; other keys without Ctrl
			// are ignored. Errors are shown to the user and not rethrown.
			try
			{
				if (e.Control)
				{
					switch (e.KeyCode)
					{
						case Keys.Up:
							_ViewManager.CurrentView.PanViewer(ViewerPanDirection.Up);
							break;
						case Keys.Down:
							_ViewManager.CurrentView.PanViewer(ViewerPanDirection.Down);
							break;
						case Keys.Left:
							_ViewManager.CurrentView.PanViewer(ViewerPanDirection.Left);
							break;
						case Keys.Right:
							_ViewManager.CurrentView.PanViewer(ViewerPanDirection.Right);
							break;
					}

					// Print Map
					if (e.KeyCode == Keys.P)
						PrintMap();
				}
			}
			catch (Exception ex)
			{
                CommonUtils.DisplayException(ex, this);
			}
		}

		//  ============================================================================
		/// <summary>
		///   Handles form Load event.
		/// </summary>
        // ReSharper disable unused parameter
        private void Form_Load(object sender, EventArgs e)
        // ReSharper restore unused parameter
        {
			// The order matters. The viewer must be initialized before the layers list, both
			// before the layout is loaded, and the window state is applied last.
			try
			{
				using (ProgressHelper ph = new ProgressHelper("Initializing Map"))
				{
					ph.SetMainStatus("Initializing Map: Setting up Map Viewer");
                    // Reading MapViewerForm here builds the viewer and attaches its request
                    // handlers if that has not happened yet.
                    MapViewerForm.InitializeMapViewer(_ViewManager);
					ph.SetMainStatus("Initializing Map: Setting up Layers List");
					MapLayersForm.InitializeLayersList(_ViewManager);

                    // With QuickLoad the layout is deferred until the view manager raises its
                    // show-forms request.
                    if (!ViewManager.QuickLoad)
                        ApplySavedDockPanelState();

					_FormState = Properties.Settings.Default.MapFormState;
					// No saved state means a first run. The form is maximized and a new FormState
					// is captured from it. Otherwise the saved state is bound to this form and
					// applied.
					if (_FormState == null)
					{
						WindowState = FormWindowState.Maximized;
						_FormState = new FormState(this);
					}
					else
					{
						_FormState.BindTo(this);
						_FormState.Apply();
					}
				}
			}
			catch (Exception ex)
			{
                CommonUtils.DisplayException(ex, this);
				// Any failure while initializing is fatal. The exception is shown, then the
				// process is ended with FailFast.
				Environment.FailFast("Unable to start Roadsoft.");
			}
			finally
			{
				// Restores input and the normal cursor unless the form is already being torn down.
				if (!(Disposing || IsDisposed))
				{
					Enabled = true;
					Cursor = Cursors.Default;
				}
			}
		}

		//  ============================================================================
		/// <summary>
		///   Handles form Shown event.
		/// </summary>
        // ReSharper disable unused parameter
        private void Form_Shown(object sender, EventArgs e)
        // ReSharper restore unused parameter
        {
		    try
			{
				// Subscribing only after Load has run Apply means the changes made by Apply do not
				// trigger a write back to settings.
				_FormState.PropertyChanged += _FormState_PropertyChanged;
				_DidTheFrigginThingActuallyShow = true;

				try
				{
					// A one-time hint shown only for IsRenteno distributions. Setting
					// DontShowCondVisMsg makes later shows skip it.
					if (_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.IsRenteno && !Properties.Settings.Default.DontShowCondVisMsg)
					{
						string content = "Some features on the map may not be visible at the<br>" +
						                 "current zoom level. Right-click the map and click<br>" +
						                 "Conditional Visibility for more info.";

	                    // Anchored at the viewer form's origin (0, 0), with 10000 passed as the
	                    // display duration.
	                    _SuperTooltip.Show(content, _MapViewerForm, 0, 0, 10000);

						Properties.Settings.Default.DontShowCondVisMsg = true;
					}
				}
				catch (Exception err)
				{
	                // A failing hint is only traced, so the rest of Form_Shown is not affected.
	                Trace.WriteLine("Swallowed exception (" + err.GetType().Name + ") Showing condvis tooltip: " + err.ToHumanReadableString(), typeof(MainForm).Name);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

        // ReSharper disable unused parameter
        private void _FormState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        // ReSharper restore unused parameter
        {
			try
			{
				// Every FormState change is copied into the settings object. The settings are
				// saved to disk in Dispose only when the dock layout is persisted there.
				Properties.Settings.Default.MapFormState = _FormState;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

        // ReSharper disable unused parameter
        private void _MapViewerForm_LayerPropertiesFormRequest(object sender, EventArgs e)
        // ReSharper restore unused parameter
        {
            try
            {
				// The returned form is attached as an owned form only if it has no owner and is
				// not already among this form's owned forms, so repeated requests do not add it
				// twice. It then takes this form's font, is shown if hidden, and receives focus.
				LayerPropertiesForm lf = LayerPropertiesForm.Create(_ViewManager.CurrentView.ActiveLayer);
				bool alreadyOpen = lf.Owner != null;
				if (!alreadyOpen)
					foreach (Form form in this.OwnedForms)
						if (form is LayerPropertiesForm && form == lf)
						{
							alreadyOpen = true;
							break;
						}
				if (!alreadyOpen)
					this.AddOwnedForm(lf);

				lf.Font = Font;
                if (!lf.Visible)
                    lf.Show();

                lf.Focus();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
		}

        // ReSharper disable unused parameter
        private void _MapViewerForm_LegendRequest(object sender, EventArgs e)
        // ReSharper restore unused parameter
        {
            try
            {
                // The lazy getter builds the legend if needed. Show with the panel docks it
                // according to the dock panel's own rules.
                this.LegendForm.Show(_DockPanel);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
		}

        // ReSharper disable unused parameter
        private void _MapViewerForm_MiniMapRequest(object sender, EventArgs e)
        // ReSharper restore unused parameter
        {
            try
			{
				// Shows the minimap in the panel. If the user hid it earlier, the same instance is
				// shown again.
				this.MiniMapForm.Show(_DockPanel);
			}
            catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

        // ReSharper disable unused parameter
        private void _MapViewerForm_PrintMapRequest(object sender, EventArgs e)
        // ReSharper restore unused parameter
        {
            try
			{
				// Same code path as Ctrl+P in Form_KeyDown.
				PrintMap();
			}
            catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

        // ReSharper disable unused parameter
        private void _MapViewerForm_SelectionInfoFormRequest(object sender, EventArgs e)
        // ReSharper restore unused parameter
        {
            try
			{
				// Shows the selection info window in the panel, building it first if it was
				// closed.
				this.SelectionInfoForm.Show(_DockPanel);
			}
            catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

        // ReSharper disable unused parameter
        private void _MapViewerForm_SpatialSelectRequest(object sender, EventArgs e)
        // ReSharper restore unused parameter
        {
            try
			{
				// Shown first so the window exists before UpdateData is called below.
				this.SpatialSelectionForm.Show(_DockPanel);

				MapLayerBindingList<MapLayer> layersToSearch = new MapLayerBindingList<MapLayer>();
				// Collects only visible layers, in the reverse of MapLayers order. For example,
				// layers [A (visible), B (hidden), C (visible)] give [C, A].
				foreach (RSMapLayer layer in _ViewManager.CurrentView.MapLayers.Reverse())
				{
					if (!layer.Visible)
						continue;

					layersToSearch.Add(layer);
				}

				// The attribute table stays empty unless a shape is selected on a non-External
				// layer. In that case the active layer is cast to BuiltinMapLayer and queried by
				// the shape's Uid.
				DataTable tableToStore = new DataTable();
				if (ViewManager.CurrentShape != null && ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.External)
				    tableToStore = ((BuiltinMapLayer)ViewManager.CurrentView.ActiveLayer).GetInfoForUID((int)ViewManager.CurrentShape.Uid);

				// use the scratch layer for selection shapes
				DRAROVEL_LayerVector scratchLayer = (DRAROVEL_LayerVector)ViewManager.CurrentView.ScratchLayer.DRAROVELLayer;
				// With no current shape, this selection holds only the scratch layer and is the
				// one passed to UpdateData.
				SpatialMapSelection currentSelection = new SpatialMapSelection(scratchLayer);
				if (ViewManager.CurrentShape != null)
				{
					// The distance setting is an integer in the units named by the WKT setting, or
					// in US feet when that setting is empty. It is converted to the active layer's
					// units; for example, 100 feet becomes about 30.48 for a layer in metres.
					int distanceInfo = Properties.Settings.Default.SpatialSelectionInfoDistance;
					DRAROVEL_CSUnits distanceUnits = TatukUtils.UnitsUSFeet;
					if (!Properties.Settings.Default.SpatialSelectionInfoUnits.IsNullOrEmpty())
						distanceUnits = DRAROVEL_Utils.CSUnitsList.ByWKT(Properties.Settings.Default.SpatialSelectionInfoUnits);
					double distance = VELVATEC.Tatuk.Convert.Measurement(distanceInfo, distanceUnits, ViewManager.CurrentView.ActiveLayer.GetUnits());
					DRAROVEL_Topology topology = new DRAROVEL_Topology();
					// Builds a polygon around the current shape at that distance and colours it
					// from settings. The scratch layer is reverted before the buffer is added, and
					// the visible extent is invalidated so the viewer redraws it.
					DRAROVEL_ShapePolygon buffer = (DRAROVEL_ShapePolygon)topology.MakeBuffer(ViewManager.CurrentShape, distance);
					buffer.Params.Area.Color = Properties.Settings.Default.SpatialSelectionInfoColor;
					scratchLayer.RevertAll();
					scratchLayer.AddShape(buffer);
					scratchLayer.Viewer.InvalidateExtent(scratchLayer.Viewer.VisibleExtent);
					currentSelection = new SpatialMapSelection(scratchLayer,
				                                               layersToSearch,
                                                               ViewManager.CurrentView.ActiveLayer.GetUnits(),
				                                               ViewManager.CurrentShape,
                                                               ViewManager.CurrentView.ActiveLayer,
				                                               tableToStore);
				}

				SpatialSelectionForm.UpdateData(currentSelection);

				// For any auto-hide state, the window is made the active auto-hide content so it
				// slides into view. Docked and floating states need nothing further.
				switch (SpatialSelectionForm.DockState)
				{
					case DockState.DockTopAutoHide:
					case DockState.DockLeftAutoHide:
					case DockState.DockBottomAutoHide:
					case DockState.DockRightAutoHide:
						_DockPanel.ActiveAutoHideContent = SpatialSelectionForm;
						break;
				}
			}
            catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

        // ReSharper disable unused parameter
        private void _MapViewerForm_ViewModuleRequest(object sender, EventArgs e)
        // ReSharper restore unused parameter
        {
            try
            {
                // Delegates to ViewModule(), which shows its own messages when the active layer
                // has no module or no selection.
                ViewModule();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
		}

        // ReSharper disable unused parameter
        private void _MapViewerForm_ZoomToJurisdictionRequest(object sender, EventArgs e)
        // ReSharper restore unused parameter
        {
            try
			{
				// Shows the zoom-to-jurisdiction window in the panel, building it first if needed.
				ZoomToJurisdictionForm.Show(_DockPanel);
			}
            catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion	Control Event Handlers

		#region ViewManager Event Handlers

		private void _ViewManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				// Names are compared without regard to case. Only a switch into Measuring acts on
				// MapMode, by showing the measure tool; leaving that mode does not hide it.
				if (e.PropertyName.Equals("MapMode", StringComparison.OrdinalIgnoreCase))
				{
					if (_ViewManager.MapMode == MapMode.Measuring)
						this.MeasureToolForm.Show(_DockPanel);
				}
				else if (e.PropertyName.Equals("ReferenceDistanceUnits", StringComparison.OrdinalIgnoreCase))
				{
					// Keeps the setting in step with the view manager, so the chosen units are
					// remembered.
					Properties.Settings.Default.ReferenceDistanceUnits = _ViewManager.ReferenceDistanceUnits;
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion ViewManager Event Handlers

		#region Public Other Methods

		/// <summary>
		/// Disposes the six optional tool windows and clears their fields, so the getters below
		/// build fresh ones. The viewer and layers forms are reused. The layers form must be shown
		/// before its Pane is used, so the minimap and legend can each take 0.25 of it along the
		/// bottom.
		/// </summary>
		private void ApplyDefaultDockPanelState()
		{
            Trace.WriteLine("Applying default Dock Panel state", typeof(MapDockParentForm).Name);

			if (_ZoomToJurisdictionForm != null)
				_ZoomToJurisdictionForm.Dispose();
			ZoomToJurisdictionForm = null;

			if (_SpatialSelectionForm != null)
				_SpatialSelectionForm.Dispose();
			SpatialSelectionForm = null;

			if (_MiniMapForm != null)
				_MiniMapForm.Dispose();
			MiniMapForm = null;

			if (_SelectionInfoForm != null)
				_SelectionInfoForm.Dispose();
			SelectionInfoForm = null;

			if (_LegendForm != null)
				_LegendForm.Dispose();
			LegendForm = null;

			if (_MeasureToolForm != null)
				_MeasureToolForm.Dispose();
			MeasureToolForm = null;

			MapViewerForm.Show(_DockPanel);
			MapLayersForm.Show(_DockPanel, DockState.DockLeft);
			MiniMapForm.Show(_MapLayersForm.Pane, DockAlignment.Bottom, 0.25);
			LegendForm.Show(_MapLayersForm.Pane, DockAlignment.Bottom, 0.25);
			SelectionInfoForm.Show(_DockPanel, DockState.DockBottom);

            // Stops the show-forms request from loading a layout again.
            _DockStateApplied = true;
        }

		private void ApplySavedDockPanelState()
		{
			// An empty setting falls back to the built-in layout below. It docks the viewer as the
			// document, the layers, minimap and legend on the left, and selection info at the
			// bottom.
			string state = Properties.Settings.Default.MapDockPanelStateXML;
			if (string.IsNullOrEmpty(state))
				state = @"<?xml version=""1.0"" encoding=""utf-16""?>
<!--DockPanel configuration file. Author: Weifen Luo, all rights reserved.-->
<!--!!! AUTOMATICALLY GENERATED FILE. DO NOT MODIFY !!!-->
<DockPanel FormatVersion=""1.0"" DockLeftPortion=""0.2"" DockRightPortion=""0.2"" DockTopPortion=""0.25"" DockBottomPortion=""0.25"" ActiveDocumentPane=""0"" ActivePane=""-1"">
  <Contents Count=""5"">
    <Content ID=""0"" PersistString=""VELVATEC.Roadsoft.Map.MapViewerForm"" AutoHidePortion=""0.25"" IsHidden=""False"" IsFloat=""False"" />
    <Content ID=""1"" PersistString=""VELVATEC.Roadsoft.Map.MapLayersForm"" AutoHidePortion=""0.2"" IsHidden=""False"" IsFloat=""False"" />
    <Content ID=""2"" PersistString=""VELVATEC.Roadsoft.Map.MiniMapForm"" AutoHidePortion=""0.2"" IsHidden=""False"" IsFloat=""False"" />
    <Content ID=""3"" PersistString=""VELVATEC.Roadsoft.Map.LegendForm"" AutoHidePortion=""0.2"" IsHidden=""False"" IsFloat=""False"" />
    <Content ID=""4"" PersistString=""VELVATEC.Roadsoft.Map.SelectionInfoForm"" AutoHidePortion=""0.25"" IsHidden=""False"" IsFloat=""False"" />
  </Contents>
  <Panes Count=""6"">
    <Pane ID=""0"" DockState=""Document"" ActiveContent=""0"">
      <Contents Count=""1"">
        <Content ID=""0"" RefID=""0"" />
      </Contents>
    </Pane>
    <Pane ID=""1"" DockState=""DockLeft"" ActiveContent=""1"">
      <Contents Count=""1"">
        <Content ID=""0"" RefID=""1"" />
      </Contents>
    </Pane>
    <Pane ID=""2"" DockState=""DockLeft"" ActiveContent=""2"">
      <Contents Count=""1"">
        <Content ID=""0"" RefID=""2"" />
      </Contents>
    </Pane>
    <Pane ID=""3"" DockState=""DockLeft"" ActiveContent=""3"">
      <Contents Count=""1"">
        <Content ID=""0"" RefID=""3"" />
      </Contents>
    </Pane>
    <Pane ID=""4"" DockState=""Float"" ActiveContent=""-1"">
      <Contents Count=""1"">
        <Content ID=""0"" RefID=""4"" />
      </Contents>
    </Pane>
    <Pane ID=""5"" DockState=""DockBottom"" ActiveContent=""4"">
      <Contents Count=""1"">
        <Content ID=""0"" RefID=""4"" />
      </Contents>
    </Pane>
  </Panes>
  <DockWindows>
    <DockWindow ID=""0"" DockState=""Document"" ZOrderIndex=""1"">
      <NestedPanes Count=""1"">
        <Pane ID=""0"" RefID=""0"" PrevPane=""-1"" Alignment=""Right"" Proportion=""0.5"" />
      </NestedPanes>
    </DockWindow>
    <DockWindow ID=""1"" DockState=""DockLeft"" ZOrderIndex=""3"">
      <NestedPanes Count=""3"">
        <Pane ID=""0"" RefID=""1"" PrevPane=""-1"" Alignment=""Bottom"" Proportion=""0.5"" />
        <Pane ID=""1"" RefID=""2"" PrevPane=""1"" Alignment=""Bottom"" Proportion=""0.25"" />
        <Pane ID=""2"" RefID=""3"" PrevPane=""1"" Alignment=""Bottom"" Proportion=""0.410194174757282"" />
      </NestedPanes>
    </DockWindow>
    <DockWindow ID=""2"" DockState=""DockRight"" ZOrderIndex=""4"">
      <NestedPanes Count=""0"" />
    </DockWindow>
    <DockWindow ID=""3"" DockState=""DockTop"" ZOrderIndex=""5"">
      <NestedPanes Count=""0"" />
    </DockWindow>
    <DockWindow ID=""4"" DockState=""DockBottom"" ZOrderIndex=""2"">
      <NestedPanes Count=""1"">
        <Pane ID=""0"" RefID=""5"" PrevPane=""-1"" Alignment=""Right"" Proportion=""0.5"" />
      </NestedPanes>
    </DockWindow>
  </DockWindows>
  <FloatWindows Count=""1"">
    <FloatWindow ID=""0"" Bounds=""872, -842, 300, 300"" ZOrderIndex=""0"">
      <NestedPanes Count=""1"">
        <Pane ID=""0"" RefID=""4"" PrevPane=""-1"" Alignment=""Right"" Proportion=""0.5"" />
      </NestedPanes>
    </FloatWindow>
  </FloatWindows>
</DockPanel>";

			// Records which form types the deserializer returned, so the check below can spot a
			// layout that lacks the required forms.
			List<Type> loadedFormTypes = new List<Type>();
			// Maps each persisted string, the form's full type name, to the instance from its lazy
			// getter, building it as needed. An unknown string returns null.
			DeserializeDockContent deserializeDockContent = persistString =>
			                                                {
                                                                if (persistString == typeof(MapViewerForm).ToString())
			                                                	{
			                                                		loadedFormTypes.Add(typeof(MapViewerForm));
                                                                    return MapViewerForm;
			                                                	}
                                                                if (persistString == typeof(MapLayersForm).ToString())
                                                                {
                                                                    loadedFormTypes.Add(typeof(MapLayersForm));
                                                                    return MapLayersForm;
                                                                }
                                                                if (persistString == typeof(ZoomToJurisdictionForm).ToString())
                                                                {
                                                                    loadedFormTypes.Add(typeof(ZoomToJurisdictionForm));
                                                                    return ZoomToJurisdictionForm;
                                                                }
                                                                if (persistString == typeof(SpatialSelectionForm).ToString())
                                                                {
                                                                    loadedFormTypes.Add(typeof(SpatialSelectionForm));
                                                                    return SpatialSelectionForm;
                                                                }
                                                                if (persistString == typeof(MiniMapForm).ToString())
                                                                {
                                                                    loadedFormTypes.Add(typeof(MiniMapForm));
                                                                    return MiniMapForm;
                                                                }
                                                                if (persistString == typeof(SelectionInfoForm).ToString())
                                                                {
                                                                    loadedFormTypes.Add(typeof(SelectionInfoForm));
                                                                    return SelectionInfoForm;
                                                                }
                                                                if (persistString == typeof(LegendForm).ToString())
                                                                {
                                                                    loadedFormTypes.Add(typeof(LegendForm));
                                                                    return LegendForm;
                                                                }
                                                                if (persistString == typeof(MeasureToolForm).ToString())
                                                                {
                                                                    loadedFormTypes.Add(typeof(MeasureToolForm));
                                                                    return MeasureToolForm;
                                                                }
                                                                return null;
			                                                };
			try
			{
                Trace.WriteLine("Applying saved dock panel state.", typeof(MapDockParentForm).Name);
				// The XML string is written as UTF-16 (Encoding.Unicode) to match its declaration.
				// The stream is rewound to the start before the dock panel reads it.
				using (MemoryStream memoryStream = new MemoryStream())
				{
					using (StreamWriter writer = new StreamWriter(memoryStream, Encoding.Unicode))
					{
						writer.Write(state);
						writer.Flush();
						memoryStream.Seek(0, SeekOrigin.Begin);
						_DockPanel.LoadFromXml(memoryStream, deserializeDockContent);
					}
				}

				// A layout without the viewer or the layers list is not usable, so the default
				// layout replaces it.
				Type[] requiredFormTypes = { typeof(MapViewerForm), typeof(MapLayersForm) };
				foreach (Type form in requiredFormTypes)
				{
					if (!loadedFormTypes.Contains(form))
					{
                        Trace.WriteLine("Reverting DockPanelState to default", typeof(MapDockParentForm).Name);
						Properties.Settings.Default.DockPanelStateXML = string.Empty;
						ApplyDefaultDockPanelState();
						break;
					}
				}
                // Set here as well, because the saved layout may have loaded without needing the
                // default.
                _DockStateApplied = true;
			}
			catch (Exception ex)
			{
                // Any error while loading, such as malformed XML, is traced and the default layout
                // is applied instead.
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Loading Saved DockPanelState: " + ex.ToHumanReadableString(), typeof(MapDockParentForm).Name);
				Properties.Settings.Default.DockPanelStateXML = string.Empty;
				ApplyDefaultDockPanelState();
			}
		}

		//  ============================================================================
		public void PrintMap()
		{
			// An empty saved title falls back to the current framework version's string form.
			string title = Properties.Settings.Default.MapPrintTitle;
			if (title.IsNullOrEmpty())
				title = _ViewManager.CurrentFrameworkVersionInfo.ToString();

			string units = Properties.Settings.Default.ScalebarUnits;

			FormState formState = Properties.Settings.Default.MapPrintFormState;
			PrintMapForm.PrintMapTitleOptions titleOptions = new PrintMapForm.PrintMapTitleOptions(title,
			                                                                                       Properties.Settings.Default.MapPrintTitleFont,
			                                                                                       Properties.Settings.Default.MapPrintTitleColor,
			                                                                                       Properties.Settings.Default.MapPrintSubtitle,
			                                                                                       Properties.Settings.Default.MapPrintSubtitleFont,
			                                                                                       Properties.Settings.Default.MapPrintSubtitleColor);

			// The print call receives the title options, the form state and the scalebar units,
			// the last two by ref. Whatever it leaves in them is stored below, so the next print
			// starts from the last choices.
			_ViewManager.CurrentView.PrintMap(titleOptions, ref formState, ref units);

			Properties.Settings.Default.MapPrintTitle = titleOptions.Title;
			Properties.Settings.Default.MapPrintFormState = formState;
			Properties.Settings.Default.MapPrintTitleFont = titleOptions.TitleFont;
			Properties.Settings.Default.MapPrintTitleColor = titleOptions.TitleColor;
			Properties.Settings.Default.MapPrintSubtitle = titleOptions.SubTitle;
			Properties.Settings.Default.MapPrintSubtitleFont = titleOptions.SubTitleFont;
			Properties.Settings.Default.MapPrintSubtitleColor = titleOptions.SubTitleColor;
			Properties.Settings.Default.ScalebarUnits = units;
		}

		//  ============================================================================
		public void ResetDockWindowState()
		{
			// Takes effect on the next start. Dispose sees the flag and does not write the current
			// layout over the cleared setting.
			Properties.Settings.Default.MapDockPanelStateXML = String.Empty;
			_ResettingDockState = true;
		}

		//  ============================================================================
		private void ViewModule()
		{
			// Used for viewer requests, which pass no module arguments.
			ViewModule(null);
		}

		private void ViewModule(object args)
		{
			// The module is derived from the active layer's type. Photolog is redirected to
			// PhotologMaster, with the layer's ModuleInfo as arguments; this cast assumes the
			// active layer is a PhotologMapLayer.
			RoadsoftModuleType module = SharedUtils.GetModuleForLayer(_ViewManager.CurrentView.ActiveLayer.RSLayerType);
			if (module == RoadsoftModuleType.Photolog)
			{
				module = RoadsoftModuleType.PhotologMaster;
				PhotologMapLayer photologLayer = (PhotologMapLayer)_ViewManager.CurrentView.ActiveLayer;
				args = photologLayer.ModuleInfo;
			}

			// Layers that map to no module, or that have nothing selected, get an error message
			// and stop here.
			if (module == RoadsoftModuleType.None)
			{
				MessageBox.Show(this, "No module exists for the active layer (" + _ViewManager.CurrentView.ActiveLayer.DisplayName + ").", "View Module", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (_ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
			{
				MessageBox.Show(this, "You must make a map selection to view the module.", "View Module", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

            ViewModule(module, args);
		}

	    /// <summary>
	    /// Converts the legacy enum by matching its numeric ID. First throws if no module has that
	    /// ID.
	    /// </summary>
	    private void ViewModule(RoadsoftModuleTypeLegacy module)
        {
            ViewModule(RoadsoftModuleType.Modules.First(mo => mo.ID == (int) module), null);
        }

        //  ============================================================================
		// Public interface method for the Main Form to call.
		internal void ViewModule(RoadsoftModuleType module, object args)
		{
			// Disables the viewer and shows a wait cursor, then starts the delegate with
			// BeginInvoke. The delegate hands its work back to the UI thread through DoOnUIThread.
			// The callback calls EndInvoke, then restores the cursor and re-enables the viewer on
			// the UI thread.
			Cursor previousCursor = Cursor;
			MethodInvoker mi = delegate
			                   {
			                   	this.DoOnUIThread(() =>
			                   	                  	{
			                   	                  		try
			                   	                  		{
			                   	                  			// A user with no permissions for the module is
			                   	                  			// warned and nothing opens. The callback still
			                   	                  			// restores the viewer.
			                   	                  			if (CoreUtils.GlobalUserInfo[module] == ModulePermissions.None)
			                   	                  			{
			                   	                  				MessageBox.Show(this, "You do not have sufficient rights to view the module.", "Insufficient Module Rights", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			                   	                  				return;
			                   	                  			}

			                   	                  			// Opens the module through its plugin when one
			                   	                  			// exists. Otherwise a warning names the module and
			                   	                  			// gives the technical support contact details.
			                   	                  			if (Utils.Plugins.PluginExistsForModule(module))
			                   	                  				Utils.Plugins.ShowModule(module, args);
			                   	                  			else
			                   	                  			{
			                   	                  				string name = module.Description;
			                   	                  				string message = string.Format("You do not have a plugin installed for the '{0}'{1}{1}If you believe this to be in error, please contact technical support at {2}", name, Environment.NewLine, Utils.TechSupportInfo);
			                   	                  				MessageBox.Show(this, message, "Module Plugin Not Found:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			                   	                  			}
			                   	                  		}
			                   	                  		catch (Exception e)
			                   	                  		{
			                   	                  			CommonUtils.DisplayException(e, this);
			                   	                  		}
			                   	                  	}, false);
			                   };
			AsyncCallback ac = delegate(IAsyncResult ar)
			                   {
			                   	mi.EndInvoke(ar);
			                   	this.DoOnUIThread(() =>
			                   	                  	{
			                   	                  		try
			                   	                  		{
			                   	                  			Cursor = previousCursor;
			                   	                  			_MapViewerForm.Enabled = true;
			                   	                  		}
			                   	                  		catch (Exception e)
			                   	                  		{
			                   	                  			CommonUtils.DisplayException(e, this);
			                   	                  		}
			                   	                  	}, false);
			                   };

			Cursor = Cursors.WaitCursor;
			_MapViewerForm.Enabled = false;
			mi.BeginInvoke(ac, null);
		}

		#endregion	Public Other Methods

		#region Control Disposal

		//  ============================================================================
		/// <summary>
		///   Disposes form & all forms.
		/// </summary>
		/// <param name="disposing">
		///   true to release both managed and unmanaged resources; false to release only
		///   unmanaged resources
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Dispose(false) skips all of this and only calls the base.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// The layout is saved only if the form was shown and no reset is pending.
				if (_DidTheFrigginThingActuallyShow)
				{
					if (!_ResettingDockState)
					{
						// Persist the dock window state into the settings
						string tempFile = CoreUtils.LocalAppDataPath + Path.GetFileName(Path.GetTempFileName());
						try
						{
							_DockPanel.SaveAsXml(tempFile);
							string dockPanelState = File.ReadAllText(tempFile);
							Properties.Settings.Default.MapDockPanelStateXML = dockPanelState;
							Properties.Settings.Default.Save();
						}
						finally
						{
							// Deletion failures are only traced, so disposal continues.
							try
							{
								File.Delete(tempFile);
							}
							catch
							{
								Trace.WriteLine("Failed to delete temp dockpanel state persistance file: " + tempFile);
							}
						}
					}
				}

				try
				{
					// Done before the tool windows are disposed, so view manager events no longer
					// reach this form while it is torn down.
					ViewManager = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") tryign to set ViewManager to null: " + ex.ToHumanReadableString(), typeof(MapDockParentForm).Name);
				}

				try
				{
					// Each window is disposed in its own try, so one failure does not stop the
					// rest. Clearing MapViewerForm through its setter also detaches the request
					// handlers.
					if (_MapViewerForm != null)
                        _MapViewerForm.Dispose();
					MapViewerForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the MapViewerForm: " + ex.ToHumanReadableString(), typeof(MapDockParentForm).Name);
				}

				try
				{
					if (_MapLayersForm != null)
						_MapLayersForm.Dispose();
					MapLayersForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the MapLayersForm: " + ex.ToHumanReadableString(), typeof(MapDockParentForm).Name);
				}

				try
				{
					if (_ZoomToJurisdictionForm != null)
						_ZoomToJurisdictionForm.Dispose();
					ZoomToJurisdictionForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the ZoomToJurisdictionForm: " + ex.ToHumanReadableString(), typeof(MapDockParentForm).Name);
				}

				try
				{
					if (_LegendForm != null)
						_LegendForm.Dispose();
					LegendForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the LegendForm: " + ex.ToHumanReadableString(), typeof(MapDockParentForm).Name);
				}

				try
				{
					if (_MiniMapForm != null)
						_MiniMapForm.Dispose();
					MiniMapForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the MiniMapForm: " + ex.ToHumanReadableString(), typeof(MapDockParentForm).Name);
				}

				try
				{
					if (_SelectionInfoForm != null)
						_SelectionInfoForm.Dispose();
					SelectionInfoForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the SelectionInfoForm: " + ex.ToHumanReadableString(), typeof(MapDockParentForm).Name);
				}

				try
				{
					if (_SpatialSelectionForm != null)
						_SpatialSelectionForm.Dispose();
					SpatialSelectionForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the SpatialSelectionForm: " + ex.ToHumanReadableString(), typeof(MapDockParentForm).Name);
				}
				try
				{
					if (_MeasureToolForm != null)
						_MeasureToolForm.Dispose();
					MeasureToolForm = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to close/dispose the MeasureToolForm: " + ex.ToHumanReadableString(), typeof(MapDockParentForm).Name);
				}
			}
			// Always called, for both values of disposing.
			base.Dispose(disposing);
		}

		#endregion Control Disposal

		#region Component Designer generated code

		//  ============================================================================
		/// <summary>
		///   Required method for Designer support.
		///   Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
            _DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            _SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            c1SuperTooltip1 = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            SuspendLayout();
            // 
            // _DockPanel
            // 
            this._DockPanel.BackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.DockLeftPortion = ((double)(0.2));
            this._DockPanel.DockRightPortion = ((double)(0.2));
            this._DockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this._DockPanel.Location = new System.Drawing.Point(0, 0);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.ShowDocumentIcon = true;
            this._DockPanel.Size = new System.Drawing.Size(796, 579);
            this._DockPanel.TabIndex = 0;
            // 
            // _SuperTooltip
            // 
            this._SuperTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            this._SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            // 
            // c1SuperTooltip1
            // 
            this.c1SuperTooltip1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.c1SuperTooltip1.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            // 
            // MapDockParentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 579);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._DockPanel);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.Document)));
            this.Icon = global::VELVATEC.Roadsoft.Map.Properties.Resources.map_icon;
            this.KeyPreview = true;
            this.Name = "MapDockParentForm";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            this.TabText = "Map";
            this.Text = "Map";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.KeyDown += new KeyEventHandler(this.Form_KeyDown);
            this.Load += new EventHandler(this.Form_Load);
            this.Shown += new EventHandler(this.Form_Shown);
            this.ResumeLayout(false);
        }

		#endregion Component Designer generated code
	}
}
// eof "MapDockParentForm.cs"
