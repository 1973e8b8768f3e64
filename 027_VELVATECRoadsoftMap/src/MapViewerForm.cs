/*
 * Hosts the map viewer window with its toolbar, context menus, status strip and scale bar, and
 * keeps that UI in step with a chain of three objects: the view manager, its current view and that
 * view's active layer. Each of the three properties swaps its object by detaching handlers from
 * the old one, clearing the level below it, and then attaching handlers to the new one and reading
 * its state into the UI. So assigning ViewManager cascades into CurrentView and then ActiveLayer,
 * and every event subscription made at one level is undone before the next object takes its place.
 * Toolbar requests leave the form as the parameterless events and are raised through one shared
 * helper.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using LorlaRel.RENNORIX;
using System.Timers;
using System.Collections.Generic;
namespace VELVATEC.Roadsoft.Map {
	public partial class MapViewerForm : VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm {
		private const string ZOOM_TO_CURRENT_LAYER = "Zoom to Current Layer Extents";

		public event EventHandler LegendRequest;
		public event EventHandler MiniMapRequest;
		public event EventHandler SelectionInfoFormRequest;
		public event EventHandler ViewModuleRequest;
		public event EventHandler ZoomToJurisdictionRequest;
		public event EventHandler LayerPropertiesFormRequest;
		public event EventHandler PrintMapRequest;
		public event EventHandler SpatialSelectRequest;
	    /// <summary>
	    /// Raises one of the request events with this form as sender and empty arguments; the null
	    /// check covers an event that has no subscribers, whose delegate is null.
	    /// </summary>
	    private void OnEventHandlerEvent(EventHandler theEvent) {
            if (theEvent != null)
                theEvent(this, EventArgs.Empty);
        }

        VELVATEC.Roadsoft.Core.MapAnnotationModuleManager _MapAnnotationModuleManager;
        VELVATEC.Roadsoft.Core.Forms.MapAnnotationForm _MapAnnotationForm;
		private VELVATEC.Roadsoft.Core.ViewManager _ViewManager;
		private VELVATEC.Roadsoft.Core.View _CurrentView;
		private bool _IgnoreEmptyImportableLayer;
		private bool _ImportLayerAfterIgnore;
		private VELVATEC.Roadsoft.Core.RSMapLayer _ActiveLayer;
		private CoordinateFormat _CoordinateLabelFormat;
		private VELVATEC.Roadsoft.Core.MapMode _prevMode;

		private IContainer components;
		private StatusStrip _MapStatus;
		private ToolStripStatusLabel _ActiveLayerLabel;
		private ToolStripStatusLabel _MapCoordinatesLabel;
		private ToolStripContainer _RootToolStripContainer;
		private ToolStrip _MapToolStrip;
		private ToolStripButton _PanButton;
		private ToolStripButton _ZoomButton;
		private ToolStripButton _ZoomExButton;
		private ToolStripSeparator _toolStripSeparator;
		private ToolStripDropDownButton _ExtentOptionsButton;
		private ToolStripMenuItem _ZoomToPreviousExtentMenuItem;
		private ToolStripMenuItem _ZoomToJurisdictionMenuItem;
		private ToolStripSeparator _toolStripSeparator2;
		private ToolStripButton _ClearSelectionButton;
		private ToolStripSeparator _toolStripSeparator3;
		private ToolStripButton _InformationButton;
		private ToolStripButton _FindButton;
		private ToolStripSeparator _toolStripSeparator4;
		private ToolStripButton _MinimapButton;
		private ToolStripSeparator _toolStripSeparator6;
		private ToolStripButton _ViewModuleButton;
		private ToolStripSeparator _toolStripSeparator7;
		private ContextMenuStrip _SelectContextMenuStrip;
		private ToolStripMenuItem _SelectPointRectToolStripMenuItem;
		private ToolStripMenuItem _SelectCircleToolStripMenuItem;
		private ToolStripMenuItem _SelectLassoToolStripMenuItem;
		private ToolStripMenuItem _SelectPolyToolStripMenuItem;
		private ToolStripSeparator _SelectToolStripSeparator;
		private ToolStripMenuItem _OldSelectClearToolStripMenuItem;
		private ToolStripSeparator _SelectToolStripSeparator2;
		private ToolStripMenuItem _OldStickySelectToolStripMenuItem;
		internal ToolStripDropDownButton _AddFeatureButton;
		private ToolStripButton _LegendButton;
		private ToolStripMenuItem _LayerPropertiesMenuItem;
		internal ContextMenuStrip _MapMenuStrip;
		internal ToolStripDropDownButton _NetworkDropDownButton;
		private TableLayoutPanel _TableLayoutPanel;
		private ToolStripMenuItem _ZoomToLayerExtentMenuItem;
		private ToolStripButton _MeasureButton;
		private ToolStripSeparator toolStripSeparator1;
		internal ToolStripMenuItem _AddFeatureMenuItem;
		private ToolStripButton _PrintMapButton;
		private ToolStripButton _ZoomOutButton;
		private ToolStripButton _ZoomToFullExtentButton;
		private ToolStripButton _ZoomToSelectionButton;
		private ToolStripMenuItem _ViewModuleMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem _PrintMapMenuItem;
		private ContextMenuStrip _ScalebarContextMenuStrip;
		private ToolStripMenuItem _ScaleBarMenuUnitsFoot;
		private ToolStripMenuItem _ScaleBarMenuUnitsMile;
		private ToolStripMenuItem _ScaleBarMenuUnitsMeter;
		private ToolStripMenuItem _ScaleBarMenuUnitsKilometer;
		private ToolStripMenuItem _ScaleBarMenuUnitsYard;
		private ToolStripSeparator _ScalebarSeparator;
		private ToolStripMenuItem _ScalebarMenuHideScalebar;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem _MapZoomMenuItem;
		private ToolStripMenuItem _MapMenuZoomOutMenuItem;
		private ToolStripMenuItem _MapMenuZoomPreviousExtentMenuItem;
		private ToolStripMenuItem _MapMenuZoomFullExtentMenuItem;
		private ToolStripMenuItem _MapMenuZoomSelectionMenuItem;
		private ToolStripMenuItem _MapMenuZoomJurisdictionMenuItem;
		private ToolStripMenuItem _LabelsMenuItem;
		private ToolStripMenuItem _LabelsOnMenuItem;
		private ToolStripMenuItem _LabelsOffMenuItem;
		internal ToolStripDropDownButton _ProjectDropDownButton;
		private ToolStripMenuItem _MultiEditMenuItem;
		private ToolStripMenuItem _SelectByParentToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem _SelectClearToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem _StickyModeToolStripMenuItem;
		private ToolStripSplitButton _SelectDropDownButton;
		private ToolTip _MapModeToolToast;
		private ToolTip _AttributeTooltip;
		private C1.Win.C1SuperTooltip.C1SuperTooltip _CrashTooltip;
		public ToolTip _Tooltip;
		private ContextMenuStrip _MapCoordinatesFormatContextMenuStrip;
		private ToolStripMenuItem _DecimalToolStripMenuItem;
		private ToolStripMenuItem _DegreesToolStripMenuItem;
		internal ToolStripDropDownButton _RMaintDropDownButton;
		private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;
		private LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlScale _ScaleBar;
		private ToolStripButton _SMSCrashInterfaceButton;
		private ToolStripButton _SingleSelectButton;
		private ToolStripMenuItem _GoogleToolStripMenuItem;
		private ToolStripMenuItem _BingToolStripMenuItem;
		private ContextMenuStrip _MapCoordinatesLinkContextMenuStrip;
		private ToolStripButton _ZoomInButton;
		private ToolStripMenuItem _OpenDataInterfaceMenu;
		private ToolStripMenuItem _OpenMapAnnotations;

	    /// <summary>
	    /// Builds the designer controls first, because every later line sets properties on controls
	    /// that InitializeComponent creates.
	    /// </summary>
	    public MapViewerForm() {
			InitializeComponent();

			// from the official toolstrip demo.
			// one approch is to update the visible items with empty image stripes to offset the first toolstrip 
			//    item's picture
			// but this is not flexible and breaks as you customize the effect.
			// Instead...
			// assign the icon images in the code.
			_SelectDropDownButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.tool_select_rectangle;
			_ClearSelectionButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.ClearSelection;
			_PanButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.pan;
			_MeasureButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.measure;
			_SingleSelectButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.cursor_question;
			_ZoomButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_fit;
			_ZoomExButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_extend;
			_ZoomInButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_in;
			_ZoomOutButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_out;
			_ZoomToFullExtentButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to_Full_Extent;
			_ZoomToSelectionButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to_Selection;
			_PrintMapButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.printer;
			_InformationButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.information;
			_LegendButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.Show_Legend_Window;
			_MinimapButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.Show_Minimap_Window;
			_FindButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.find;
			_NetworkDropDownButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.Filter;
			_ViewModuleButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.view_module;
			_AddFeatureButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
			_ProjectDropDownButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.project;
			_RMaintDropDownButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.rMaint;
			_SMSCrashInterfaceButton.Image = VELVATEC.Roadsoft.Map.Properties.Resources.Warning;

			_ZoomToPreviousExtentMenuItem.Image = VELVATEC.Roadsoft.Map.Properties.Resources.PreviousExtent;
			_ZoomToLayerExtentMenuItem.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to__layer_name__Extent;
			_ZoomToJurisdictionMenuItem.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_Jurisdiction;
			// Runs after the select button's image is set, so the split button shows the current
			// selection tool's text next to its icon.
			SetSelectDropDownButtonText();

			// The toolstrip layout is kept in user settings. The first time, a new dock-state
			// helper is created around the container and the strip. Later, the stored helper still
			// points at controls from an earlier form instance, so it is rebound to this form's
			// container and strip before PushState is called.
			if(Properties.Settings.Default.MapViewerToolstripState == null) {
				Properties.Settings.Default.MapViewerToolstripState = 
                    new DALRINOR.WinForms.Controls.ToolStripDockStateHelper(_RootToolStripContainer, _MapToolStrip);
			} else {
				// fixup the controls
				Properties.Settings.Default.MapViewerToolstripState.ToolStripContainer = _RootToolStripContainer;
				Properties.Settings.Default.MapViewerToolstripState.ToolStrip = _MapToolStrip;
				Properties.Settings.Default.MapViewerToolstripState.PushState();
			}
			ToggleToolstripImageText(_MapToolStrip);

			// The setting holds the enum's numeric value and is cast straight to CoordinateFormat;
			// no range check is made here.
			_CoordinateLabelFormat = (CoordinateFormat)Properties.Settings.Default.CoordinateFormat;
			_OpenDataInterfaceMenu.Image = (System.Drawing.Image)VELVATEC.Roadsoft.Core.CoreResources.DataInterfaceImage;
		}

        /// <summary>
        /// Lookups from a menu item to the road or linear-mark select-by-attribute type that the
        /// item stands for, one dictionary per layer kind.
        /// </summary>
        Dictionary<ToolStripItem, VELVATEC.Roadsoft.Core.SelectRoadByAttributeType> _RoadSelectByLookup = 
            new Dictionary<ToolStripItem, VELVATEC.Roadsoft.Core.SelectRoadByAttributeType>();
        Dictionary<ToolStripItem, VELVATEC.Roadsoft.Core.SelectLMarkByAttributeType> _LMarkSelectByLookup = 
            new Dictionary<ToolStripItem, VELVATEC.Roadsoft.Core.SelectLMarkByAttributeType>();

        /// <summary>
        /// Builds a throwaway three-column table, reports duplicate values in the first column to
        /// the console, then adds more rows and reports again. Columns added with no type are
        /// string columns, so the numbers are stored as text and grouped by string equality.
        /// </summary>
        void doit() {
            System.Data.DataTable dt = new System.Data.DataTable();

            dt.Columns.Add();
            dt.Columns.Add();
            dt.Columns.Add();
            dt.Rows.Add(1, "Test1", "Sample1");
            dt.Rows.Add(2, "Test2", "Sample2");
            dt.Rows.Add(3, "Test3", "Sample3");
            dt.Rows.Add(4, "Test4", "Sample4");
            dt.Rows.Add(5, "Test5", "Sample5");

            // Groups rows by the first column's value and keeps only groups with more than one
            // row. With the first five rows (keys 1 to 5) every group has one row, so this prints
            // "Duplicate found: False".
            var duplicatesOfColumn0 = dt.AsEnumerable().GroupBy(r => r[0]).Where(gr => gr.Count() > 1).ToList();
            Console.WriteLine("Duplicate found: {0}", duplicatesOfColumn0.Any());

            // After these four rows, key 1 has three rows and keys 3 and 5 have two each, while
            // keys 2 and 4 still have one. The second pass prints "Duplicate found for Classes: 1,
            // 3, 5".
            dt.Rows.Add(1, "Test6", "Sample6");
            dt.Rows.Add(1, "Test6", "Sample6");
            dt.Rows.Add(3, "Test6", "Sample6");
            dt.Rows.Add(5, "Test6", "Sample6");

            duplicatesOfColumn0 = dt.AsEnumerable().GroupBy(r => r[0]).Where(gr => gr.Count() > 1).ToList();

            if (duplicatesOfColumn0.Any()) {
                Console.WriteLine("Duplicate found for Classes: {0}", String.Join(", ", duplicatesOfColumn0.Select(dupl => dupl.Key)));
            }
        }

		/// <summary>
		/// The setter works only when the layer really changes; assigning the same layer again does
		/// nothing, so handlers are never attached twice. Assigning null only detaches the old
		/// layer's handlers. The menu items, status panel and zoom-to-layer item keep whatever
		/// state they had last.
		/// </summary>
		private VELVATEC.Roadsoft.Core.RSMapLayer ActiveLayer {
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ActiveLayer; }
			set {
				if(_ActiveLayer != value) {
					// The old layer's filter and select-by-attribute handlers come off before the
					// field is replaced. Without this, the old layer would keep calling this
					// form's handlers, which read _ActiveLayer and so would refresh the UI for the
					// wrong layer.
					if(_ActiveLayer != null) {
						VELVATEC.Roadsoft.Core.BuiltinMapLayer bml = _ActiveLayer as VELVATEC.Roadsoft.Core.BuiltinMapLayer;
						if(bml != null) {
							bml.FilterChanged -= BuiltinMapLayer_FilterChanged;

							VELVATEC.Roadsoft.Core.RoadMapLayer roml = bml as VELVATEC.Roadsoft.Core.RoadMapLayer;
							if(roml != null)
								roml.SelectByAttributeChanged -= RoadMapLayer_SelectByAttributeChanged;

							VELVATEC.Roadsoft.Core.LinearMarkMapLayer lml = bml as VELVATEC.Roadsoft.Core.LinearMarkMapLayer;
							if(lml != null)
								lml.SelectByAttributeChanged -= LinearMarkMapLayer_SelectByAttributeChanged;
						}
					}

					_ActiveLayer = value;

					if(_ActiveLayer != null) {
						// Both flags start false. A layer that is not a BuiltinMapLayer, or whose
						// module has no plugin, therefore hides the multi-edit and data-interface
						// menu items.
						bool multiedit = false;
						bool dataInterface = false;
						VELVATEC.Roadsoft.Core.BuiltinMapLayer bml = _ActiveLayer as VELVATEC.Roadsoft.Core.BuiltinMapLayer;
						if(bml != null) {
							bml.FilterChanged += BuiltinMapLayer_FilterChanged;

							// Plugin support is looked up through the module that owns the layer's
							// type, not through the layer itself.
							DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType curModule = VELVATEC.Roadsoft.Shared.SharedUtils.GetModuleForLayer(_ActiveLayer.RSLayerType);
							if(Utils.Plugins.PluginExistsForModule(curModule)) {
								multiedit = Utils.Plugins.ModuleSupportsMultiEdit(curModule);
								dataInterface = Utils.Plugins.ModuleSupportsDataInterface(curModule);
							}

							VELVATEC.Roadsoft.Core.RoadMapLayer roml = bml as VELVATEC.Roadsoft.Core.RoadMapLayer;
							if(roml != null) {
								roml.SelectByAttributeChanged += RoadMapLayer_SelectByAttributeChanged;
								// Attributes, drag zoom and both geometric edit modes are switched
								// to Attributes_SS when a road layer becomes active. Any other
								// mode, such as pan or measure, is left as it is.
								switch(ViewManager.MapMode) {
									case VELVATEC.Roadsoft.Core.MapMode.Attributes:
									case VELVATEC.Roadsoft.Core.MapMode.DragZoom:
									case VELVATEC.Roadsoft.Core.MapMode.Geometric_Edit_2:
									case VELVATEC.Roadsoft.Core.MapMode.Geometric_Edit_2_Nodes:
										ViewManager.MapMode = VELVATEC.Roadsoft.Core.MapMode.Attributes_SS;
										break;
								}
							}

							VELVATEC.Roadsoft.Core.LinearMarkMapLayer lml = bml as VELVATEC.Roadsoft.Core.LinearMarkMapLayer;
							if(lml != null) {
								lml.SelectByAttributeChanged += LinearMarkMapLayer_SelectByAttributeChanged;
								// The same switch to Attributes_SS applies to linear-mark layers.
								// After it, doit writes its duplicate report to the console.
								switch(ViewManager.MapMode) {
									case VELVATEC.Roadsoft.Core.MapMode.Attributes:
									case VELVATEC.Roadsoft.Core.MapMode.DragZoom:
									case VELVATEC.Roadsoft.Core.MapMode.Geometric_Edit_2:
									case VELVATEC.Roadsoft.Core.MapMode.Geometric_Edit_2_Nodes:
										ViewManager.MapMode = VELVATEC.Roadsoft.Core.MapMode.Attributes_SS;
										break;
								}
								doit();
							}
						}
						_MultiEditMenuItem.Visible = multiedit;
						_OpenDataInterfaceMenu.Visible = dataInterface;
						// The item's caption is built from the layer type's description, so a type
						// described as "Signs" reads "Open Signs Data Interface...".
						if(dataInterface)
							_OpenDataInterfaceMenu.Text = "Open " + _ActiveLayer.RSLayerType.Description + " Data Interface...";

						// These updates run for every non-null layer, built-in or not, after the
						// menu visibility has been decided.
						SetSelectionToolstripItems(_ActiveLayer);
						_ViewModuleButton.Enabled = true;
						_ViewModuleMenuItem.Enabled = true;

						SetStatusPanel(_ActiveLayer);
						SetZoomToLayer(_ActiveLayer);
					}
				}
			}
		}

		/// <summary>
		/// The setter works only when the view really changes. The old view's list, active-layer,
		/// empty-layer and Disposed handlers come off first.
		/// </summary>
		private VELVATEC.Roadsoft.Core.View CurrentView {
			[System.Diagnostics.DebuggerStepThrough]
			get { return _CurrentView; }
			set {
				if(_CurrentView != value) {
					if(_CurrentView != null) {
						_CurrentView.MapLayers.ListChanged -= MapLayers_ListChanged;
						_CurrentView.ActiveLayerChanged -= _CurrentView_ActiveLayerChanged;
						_CurrentView.EmptyImportableLayerAdded -= _CurrentView_EmptyImportableLayerAdded;
						_CurrentView.Disposed -= _CurrentView_Disposed;
					}
					// ActiveLayer is cleared before the new view is stored. That detaches the old
					// layer's handlers while it still belongs to the old view, and it means the
					// later assignment from the new view passes the ActiveLayer setter's change
					// check whenever that layer is not null.
					ActiveLayer = null;
					_CurrentView = value;
					if(_CurrentView != null) {
						_CurrentView.MapLayers.ListChanged += MapLayers_ListChanged;
						_CurrentView.ActiveLayerChanged += _CurrentView_ActiveLayerChanged;
						_CurrentView.EmptyImportableLayerAdded += _CurrentView_EmptyImportableLayerAdded;
						_CurrentView.Disposed += _CurrentView_Disposed;
						// The status panel and zoom item are filled directly from the view's
						// active layer, so they are set even when that layer is null and the
						// ActiveLayer setter would do nothing. For a non-null layer the setter
						// then runs both calls again.
						SetStatusPanel(_CurrentView.ActiveLayer);
						SetZoomToLayer(_CurrentView.ActiveLayer);
						ActiveLayer = _CurrentView.ActiveLayer;
						// Each view switch moves the visible map to the new view's default extent,
						// not to the extent that was on screen before.
						_Viewer.VisibleExtent = _CurrentView.DefaultExtent;
					}
				}
			}
		}
		/// <summary>
		/// Shows or hides the scale bar control. The setter touches the control only when the value
		/// differs.
		/// </summary>
		internal bool ScalebarVisible {
			get { return _ScaleBar.Visible; }
			set {
				if(_ScaleBar.Visible != value) {
					_ScaleBar.Visible = value;
				}
			}
		}
		/// <summary>
		/// Keeps the status panel in step when the active layer's filter changes. Any exception is
		/// shown to the user in this form instead of reaching the code that raised the event.
		/// </summary>
		private void BuiltinMapLayer_FilterChanged(object sender, EventArgs e) {
			try {
				SetStatusPanel(_ActiveLayer);
			} catch(Exception ex) {
				DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// A disposed view must not stay current. Setting CurrentView to null detaches all of its
		/// handlers, including this one, and clears the active layer.
		/// </summary>
		private void _CurrentView_Disposed(object sender, EventArgs e) {
			try {
				CurrentView = null;
			} catch(Exception ex) {
				DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
			}
		}

		internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd Viewer {
			[System.Diagnostics.DebuggerStepThrough]
			get { return _Viewer; }
		}


		/// <summary>
		/// Swapping managers follows a fixed order: detach the old manager's handlers, clear
		/// CurrentView so the old view and layer let go as well, then store the new manager. The
		/// shared core utility gets the new value even when it is null, so it never keeps a manager
		/// this form has released.
		/// </summary>
		private VELVATEC.Roadsoft.Core.ViewManager ViewManager {
			[System.Diagnostics.DebuggerStepThrough]
			get { return _ViewManager; }
			set {
				if(_ViewManager != value) {
					if(_ViewManager != null) {
						_ViewManager.PropertyChanged -= _ViewManager_PropertyChanged;
						_ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
						_ViewManager.CoordinateChanged -= _ViewManager_CoordinateChanged;
						_ViewManager.MapModeChanging -= _ViewManager_MapModeChanging;
					}
					CurrentView = null;
					_ViewManager = value;
					VELVATEC.Roadsoft.Core.CoreUtils.SetViewManager(value);
					if(_ViewManager != null) {
						_ViewManager.PropertyChanged += _ViewManager_PropertyChanged;
						_ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
						_ViewManager.CoordinateChanged += _ViewManager_CoordinateChanged;
						_ViewManager.MapModeChanging += _ViewManager_MapModeChanging;

						// Reading the manager's current view runs the CurrentView setter, which
						// hooks up the view and its active layer. The sticky-selection menu check
						// then mirrors the manager's flag.
						CurrentView = _ViewManager.CurrentView;
						_StickyModeToolStripMenuItem.Checked = _ViewManager.StickySelectionMode;
					}
				}
			}
		}

	}
}
