/*
 * Shows the current view's map layers in a dockable list, grouped by vector type with a visibility
 * checkbox per layer, and sends toolbar, context-menu and drag-drop actions to layer operations.
 * InitializeLayersList assigns a ViewManager. Its setter subscribes to CurrentViewChanged and sets
 * CurrentView, whose setter unbinds the old view and binds the new one through a ListViewBinder
 * over that view's MapLayers list. Selecting an item makes it the view's ActiveLayer, and every
 * PropertyChanged from the view calls SetActiveLayer to reselect the matching item and update the
 * import controls. Moves and legend loads, clears and deletes run under HushHelper on
 * MapLayer.UpdateHushSync, then call Update once after the hush ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DALRINOR.Common;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.DragDrop;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map.Forms;
using VELVATEC.Roadsoft.Map.Translation;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Map.Properties;
using WeifenLuo.WinFormsUI.Docking;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Map
{
	public class MapLayersForm : RSLDCBaseDockableForm
	{
		#region Constructors
		/// <summary>
		/// Runs before any ViewManager is assigned, so it only prepares controls. Binding to a view
		/// happens later, in InitializeLayersList.
		/// </summary>
		public MapLayersForm()
		{
			InitializeComponent();

			// Setup images for buttons
			_ImportDataToolStripButton.Image = Resources.map_go;
			_AddLayerToolStripButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
			_RemoveLayerToolStripButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
			_ManageLayersToolStripButton.Image = Resources.Layers;
			_LayerPropertiesToolStripButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.options;
			_MoveLayerUpToolStripButton.Image = Resources.layer_up16;
			_MoveLayerDownToolStripButton.Image = Resources.layer_down16;
			_LegendToolStripDropDownButton.Image = Resources.legend;

			// Dragging uses the left mouse button. The two handlers supply the layer under the
			// pointer as drag data and ask for a Move effect.
			_ListViewDragDropHelper = new DragDropHelper(_ListViewLayers, MouseButtons.Left, false);
			_ListViewDragDropHelper.MouseDownDataRequest += _ListViewDragDropHelper_MouseDownDataRequest;
			_ListViewDragDropHelper.DragStartDataRequest += _ListViewDragDropHelper_DragStartDataRequest;

			// Without saved state, a new helper is stored in settings. Otherwise the stored helper
			// is pointed at this instance's container and strip before PushState is called, so
			// PushState acts on these controls.
			if (Settings.Default.MapLayersToolstripState == null)
				Settings.Default.MapLayersToolstripState = new ToolStripDockStateHelper(_ToolStripContainer, _ToolStrip);
			else
			{
				Settings.Default.MapLayersToolstripState.ToolStripContainer = _ToolStripContainer;
				Settings.Default.MapLayersToolstripState.ToolStrip = _ToolStrip;
				Settings.Default.MapLayersToolstripState.PushState();
			}

			Text = Localization.MapLayers;

			// Hook up the views combo to the list of views every time the form is shown.
			Shown += (sender, args) =>
							{
								// The handler runs on every Shown event. First throws when no
								// view's name matches the current view's name, and the catch below
								// reports that.
								try
								{
									// The combo shows each ViewInfo's Name, and its value is the
									// item bound through "Self".
									_SelectViewToolStripComboBox.ComboBox.DisplayMember = "Name";
									_SelectViewToolStripComboBox.ComboBox.ValueMember = "Self";

									IList<ViewInfo> viewInfos = CoreUtils.GlobalUserInfo.GetViewsList();

									_SelectViewToolStripComboBox.ComboBox.DataSource = viewInfos;
									_SelectViewToolStripComboBox.ComboBox.SelectedItem = viewInfos.First(vi => vi.Name == CurrentView.ViewInfo.Name);
									// The handler is subscribed only after SelectedItem is set, so
									// the initial selection does not start a view switch.
									_SelectViewToolStripComboBox.SelectedIndexChanged += _SelectViewToolStripComboBox_SelectedIndexChanged;
								}
								catch (Exception ex)
								{
									CommonUtils.DisplayException(ex);
								}
							};

			// The combo is filled on Shown but kept hidden, so users cannot switch views from this
			// form.
			_SelectViewToolStripComboBox.Visible = false;
		}
		#endregion

		#region Private fields
		/// <summary>
		/// Backing field for ViewManager. Its setter manages the event subscription and the bound
		/// view.
		/// </summary>
		private ViewManager _ViewManager;
		/// <summary>
		/// Backing field for CurrentView. It is non-null only while a view is bound to the list.
		/// </summary>
		private View _CurrentView;

		/// <summary>
		/// Rebuilt on each bind and disposed on unbind, rebind and Dispose. It keeps the list items
		/// in step with the view's MapLayers.
		/// </summary>
		private ListViewBinder<VectorType, RSMapLayer> _ListViewBinder;
		/// <summary>
		/// Enabled only while a view is bound, so drags cannot start against a missing layer list.
		/// </summary>
		private DragDropHelper _ListViewDragDropHelper;
		private ToolStripDockStateHelper _ToolStripStateHelper;
		#endregion

		#region Public methods

		/// <summary>
		/// Prepares the checkbox images and then attaches to the manager. Call it once the form has
		/// its handle, because the image size depends on DeviceDpi.
		/// </summary>
		public void InitializeLayersList(ViewManager viewManager)
		{

			ImageList imgList = new ImageList();
			int DeviceDpiValue = this.DeviceDpi;
			// Above 96 DPI the images scale with DPI: at 144 DPI, 144*16/96 gives 24, so the
			// images are 24x24. At 96 or below, the ImageList keeps its default size.
			if (DeviceDpiValue > 96)
			{
				imgList.ImageSize = new Size(this.DeviceDpi * 16 / 96, this.DeviceDpi * 16 / 96);
			}

			// With CheckBoxes on, the ListView uses state image 0 for unchecked and 1 for checked,
			// so these two must be added in this order.
			imgList.Images.Add(Utilities.RescaleImageForHighDPI(Resources.uncheck, this));
			imgList.Images.Add(Utilities.RescaleImageForHighDPI(Resources.check, this));

			_ListViewLayers.StateImageList = imgList;

			// InitializingLayers is true only while the manager is assigned, which binds the
			// current view. It is reset right after.
			viewManager.InitializingLayers = true;
			ViewManager = viewManager;
			ViewManager.InitializingLayers = false;
		}
		#endregion

		#region Private properties
		private View CurrentView
		{
			[DebuggerStepThrough]
			get
			{
				return _CurrentView;
			}
			// Assigning the same view does nothing. The old view is unbound with dragging off
			// before the field changes, and the new view is bound before dragging is turned back
			// on.
			set
			{
				if (_CurrentView != value)
				{
					if (_CurrentView != null)
					{
						_ListViewDragDropHelper.Enabled = false;
						UnbindFromCurrentView();
					}

					_CurrentView = value;

					if (_CurrentView != null)
					{
						BindToCurrentView();
						_ListViewDragDropHelper.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Returns the Tag of the first selected item, or null when nothing is selected.
		/// MultiSelect is off, so at most one item is selected. The cast requires every item's Tag
		/// to be an RSMapLayer.
		/// </summary>
		private RSMapLayer SelectedListViewLayer
		{
			get
			{
				if (_ListViewLayers.SelectedIndices == null || _ListViewLayers.SelectedIndices.Count <= 0)
					return null;

				int ix = _ListViewLayers.SelectedIndices[0];

				ListViewItem item = _ListViewLayers.Items[ix];

				RSMapLayer layer = (RSMapLayer)item.Tag;

				return layer;
			}
		}

		private ViewManager ViewManager
		{
			[DebuggerStepThrough]
			get
			{
				return _ViewManager;
			}
			// The old manager is unhooked and CurrentView is cleared before the swap, so the old
			// view is unbound first. Assigning null, as Dispose does, only unhooks.
			set
			{
				if (_ViewManager != null)
				{
					_ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
					CurrentView = null;
				}

				_ViewManager = value;

				if (_ViewManager != null)
				{
					_ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
					CurrentView = _ViewManager.CurrentView;
				}
			}
		}
		#endregion

		#region Private methods

		/// <summary>
		/// The dialog is modal, owned by Parent, and disposed when it closes.
		/// </summary>
		private void AddLayerToMap()
		{
			using (AddLayerForm frmAdd = new AddLayerForm(_ViewManager))
				frmAdd.ShowDialog(Parent);
		}

		/// <summary>
		/// Reloads a stored legend for vector layers only. Other layer types get an information box
		/// and nothing changes.
		/// </summary>
		private void ApplySavedLegend(RSMapLayer layer)
		{
			if (layer.Type != LayerType.Vector)
			{
				MessageBox.Show(this, Localization.LegendsNotApplicable, Localization.ApplySavedLegend,  MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			try
			{
				// Loading runs while updates are hushed. Update runs after the using block ends,
				// so the layer redraws once.
				using (new HushHelper(MapLayer.UpdateHushSync)) // hush all updates while loading
				{
					// External layers load through the base manager. Any other layer's manager is
					// cast to RSLegendManager and loaded with the hosting form, so those managers
					// must be of that type.
					if (layer.RSLayerType == RoadsoftLayerType.External)
					{
						layer.LegendManager.Load();
					}
					else
					{
						((RSLegendManager)layer.LegendManager).Load(_ViewManager.HostingForm);
	
						// If this is a builtin layer, then if the legend manager doesn't have
						// a saved legend, bail here without redrawing the layer
						if (layer is BuiltinMapLayer && ((BuiltinMapLayer)layer).RSLegendManager.ID == 0)
							return;

						// After the load, the labels from the layer's VectorParameters are applied
						// to the legend manager again.
						layer.LegendManager.SetLabels(layer.VectorParameters.Labels);
					}
				}

				// Skipped when a builtin layer has no saved legend, because the early return
				// leaves the method.
				layer.Update();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Called from the CurrentView setter once _CurrentView is set. It subscribes to the view
		/// first, then rebuilds the list from scratch.
		/// </summary>
		private void BindToCurrentView()
		{
			_CurrentView.PropertyChanged += _CurrentView_PropertyChanged;

			if (_ListViewBinder != null)
			{
				_ListViewBinder.Dispose();
				_ListViewBinder = null;
			}

			// Clear removes both items and columns, so the single column is added again. A width
			// of -1 sizes it to the longest item.
			_ListViewLayers.Clear();

			_ListViewLayers.Columns.Add("", -1);

			// Every VectorType the binder can meet needs a group header here. VectorType.None
			// doubles as the default group passed last.
			Dictionary<VectorType, string> groupNames = new Dictionary<VectorType, string>();

			groupNames.Add(VectorType.Point, "Point Layers");
			groupNames.Add(VectorType.Line, "Line Layers");
			groupNames.Add(VectorType.Area, "Polygon Layers");
			groupNames.Add(VectorType.None, "Other Layers");

			// Reads the manager's current view. When there is none, an empty list is bound so the
			// control still has a data source.
			View view = _ViewManager.CurrentView;

			BindingList<RSMapLayer> bindingList = null;

			RSMapLayer activeLayer = null;

			if (view == null)
			{
				bindingList = new BindingList<RSMapLayer>();
				activeLayer = null;
			}
			else
			{
				bindingList = view.MapLayers;
				activeLayer = view.ActiveLayer;
			}

			// Bind the list to the datasource
			_ListViewBinder = new ListViewBinder<VectorType, RSMapLayer>(
			                                             _ListViewLayers,
			                                             groupNames,
			                                             bindingList,
			                                             "VectorTypes",
			                                             "Name",
			                                             "DisplayName",
			                                             "Visible",
			                                             VectorType.None
			                                            );
			// Runs after the binder exists, because SetActiveLayer indexes into the items the
			// binder creates.
			if (activeLayer != null)
				SetActiveLayer();
		}

		/// <summary>
		/// Asks for confirmation and returns on No before anything is changed.
		/// </summary>
		private void ClearLegend(RSMapLayer layer)
		{
			if (MessageBox.Show(this, Localization.ClearLegend + "?", Localization.ClearLegend, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			try
			{
				using (new HushHelper(MapLayer.UpdateHushSync))
				{
					// The clear runs as a ThreadStart inside a modal progress form. The wait
					// cursor shows only while that dialog is open.
					ThreadStart ts = () => layer.LegendManager.ClearLegend();

					using (LongProcessRunnerForm frmProgress = new LongProcessRunnerForm(ts, "Clearing legend data..."))
					{
						this.Cursor = Cursors.WaitCursor;

						frmProgress.ShowDialog(this);

						this.Cursor = Cursors.Default;
					}
				}

				// Update runs once, after the hush is released.
				layer.Update();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// An empty layer gets "Import X Data". A non-empty Crash layer gets "Import Additional X
		/// Data", and any other non-empty layer gets "Re-Import X Data". For a non-empty layer
		/// named Crash, the result is "Import Additional Crash Data".
		/// </summary>
		private string CreateImportableLayerText(RSMapLayer mapLayer)
		{
			if (mapLayer.IsEmpty())
// ReSharper disable once LocalizableElement
				return "Import " + mapLayer.DisplayName + " Data";

// ReSharper disable once LocalizableElement
			return mapLayer.RSLayerType == RoadsoftLayerType.Crash ? "Import Additional " + mapLayer.DisplayName + " Data" : "Re-Import " + mapLayer.DisplayName + " Data";
		}

		/// <summary>
		/// Applies the same vector-only rule as ApplySavedLegend. The deletion is hushed and
		/// followed by a single Update.
		/// </summary>
		private void DeleteSavedLegend(RSMapLayer layer)
		{
			if (layer.Type != LayerType.Vector)
			{
				MessageBox.Show(this, Localization.LegendsNotApplicable, Localization.ApplySavedLegend, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			try
			{
				using (new HushHelper(MapLayer.UpdateHushSync)) // hush all updates while deleting
					layer.LegendManager.Delete();

				layer.Update();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Checks the object in the first data format offered. A layer dragged within the list, or
		/// any subclass of RSMapLayer, gives true. A file drop carries a string array and gives
		/// false.
		/// </summary>
		private bool IsDraggableItem(IDataObject draggedItemData)
		{
			object data = draggedItemData.GetData(draggedItemData.GetFormats()[0]);

			return typeof(RSMapLayer).IsAssignableFrom(data.GetType());
		}

		/// <summary>
		/// The list view is passed along with the manager, so the dialog works against this form's
		/// layer list.
		/// </summary>
		private void ManageLayers()
		{
			using (ManageLayersForm frmManageLayers = new ManageLayersForm(_ViewManager, _ListViewLayers))
				frmManageLayers.ShowDialog(Parent);
		}

		/// <summary>
		/// Removes one layer after a Yes/No prompt. The layer's name is put into the warning, and a
		/// blank line separates the warning from the confirmation text.
		/// </summary>
		private void RemoveLayerFromMap(RSMapLayer layer)
		{
			var baseMessage = string.Format(Localization.RemoveLayerWarning, layer.DisplayName);
			var message = $"{baseMessage}{Environment.NewLine}{Environment.NewLine}{Localization.RemoveLayerConfirmation}";

			DialogResult result = MessageBox.Show(this,
			                                      message,
			                                      Localization.RemoveLayer + "?",
			                                      MessageBoxButtons.YesNo,
			                                      MessageBoxIcon.Question);

			if (result == DialogResult.No)
				return;

			try
			{
				// The layer is removed from the manager's current view, and the viewer is redrawn
				// afterwards.
				_ViewManager.CurrentView.RemoveMapLayer(layer, null);
				_ViewManager.Viewer.Update();
			}

			catch (ViewException evex)
			{
				// The last-layer case is recognised only by this message prefix, and it is shown
				// as a Stop box. Any other ViewException is reported as an error.
				if (evex.Message.StartsWith("Unable to remove last layer"))
				{
					MessageBox.Show(this, evex.Message, "Removal of last layer cancelled", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				else
				{
					CommonUtils.DisplayException(evex, this);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Lets the user tick several layers in a grid and removes them in one call. Nothing
		/// changes on Cancel or when no box is ticked.
		/// </summary>
		private void RemoveLayersFromMap()
		{
			using (DataTable table = new DataTable())
			{
				// The hidden Layer column keeps each row's layer object, so the ticked rows can be
				// mapped back to layers without matching names.
				table.Columns.Add(new DataColumn(Localization.Layer, typeof(RSMapLayer)));
				table.Columns.Add(new DataColumn(Localization.LayerName, typeof(string)));
				table.Columns.Add(new DataColumn(Localization.RemoveLayer, typeof(bool)));

				foreach (var layer in _ViewManager.CurrentView.MapLayers)
				{
					DataRow row = table.NewRow();

					row[Localization.Layer] = layer;
					
					row[Localization.LayerName] = layer.DisplayName;
					
					row[Localization.RemoveLayer] = false;

					table.Rows.Add(row);
				}

				// The grid is made editable only in the tick column. The name column is read-only
				// and the layer column is hidden once the grid is data-bound. Handled tells the
				// form this setup replaces its own.
				var gridFormInitializationHandler = new GridFormInitializeEventHandler(e =>
					                                                                       {
						                                                                       DataGridView dataGridView = e.Grid;

						                                                                       dataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;

						                                                                       dataGridView.ReadOnly = false;

						                                                                       if (e.GridDataBound)
						                                                                       {
							                                                                       dataGridView.Columns[Localization.LayerName].ReadOnly = true;

							                                                                       dataGridView.Columns[Localization.Layer].Visible = false;
						                                                                       }

						                                                                       e.Handled = true;
					                                                                       });

				DialogResult result = SelectListForm.ShowEditableGrid(table,
					this,
					"Remove Layer(s) from Map",
					"Select the layer(s) you wish to remove:",
					gridFormInitializationHandler);

				if (result == DialogResult.Cancel)
					return;

				// Column names come from Localization and may contain spaces, so the filter puts
				// the name in brackets.
				DataRow[] rowsToRemove = table.Select($"[{Localization.RemoveLayer}] = true");

				if (rowsToRemove.Length == 0)
					return;

				bool lockedMap = false;

				try
				{
					// The viewer is locked only if it was not already locked. The finally block
					// unlocks only what this method locked, so a lock held by a caller stays in
					// place.
					if (!_ViewManager.Viewer.IsLocked)
					{
						_ViewManager.Viewer.Lock();
						lockedMap = true;
					}

					var layersToRemove = new List<RSMapLayer>();

					foreach (var rowToRemove in rowsToRemove)
						layersToRemove.Add((RSMapLayer)rowToRemove[Localization.Layer]);

					_ViewManager.CurrentView.RemoveMapLayers(layersToRemove);
				}
				finally
				{
					if (lockedMap)
						_ViewManager.Viewer.Unlock();
				}

				// The redraw happens after the unlock.
				_ViewManager.Viewer.Update();
			}
		}

		/// <summary>
		/// Keeps the list's selection and the import controls in step with the view's ActiveLayer.
		/// It returns early when the manager or view is missing or being disposed, or when no layer
		/// is active.
		/// </summary>
		private void SetActiveLayer()
		{
			if (_ViewManager == null || _ViewManager.IsDisposed || _ViewManager.IsDisposing)
				return;

			if (_CurrentView == null || _CurrentView.IsDisposed || _CurrentView.IsDisposing)
				return;

			if (_CurrentView.ActiveLayer == null)
				return;

			// The layer's position in MapLayers is used directly as the item index, which requires
			// the binder to keep items in the same order as MapLayers.
			int ix = _CurrentView.MapLayers.IndexOf(_CurrentView.ActiveLayer);
			ListViewItem item = _ListViewLayers.Items[ix];
			item.Selected = true;

			// For Bridge layers, the import items and tooltip are updated only when
			// CurrentFrameworkIsRenteno is set. Otherwise they keep whatever state the previous
			// active layer left.
			if (_CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Bridge || _ViewManager.CurrentFrameworkIsRenteno)
			{
				ToggleImportLayerItems(_CurrentView.ActiveLayer.IsImportable);
				_ImportDataToolStripButton.ToolTipText = CreateImportableLayerText(_CurrentView.ActiveLayer);
			}

			// The list is repainted so the owner-drawn highlight moves to the new active layer.
			_ListViewLayers.Refresh();
		}

		/// <summary>
		/// Moves the active layer one place. Up means index minus one, and the default is down. An
		/// active layer at index 0 moved up gives -1, so nothing happens.
		/// </summary>
		private void ShiftCurrentLayer(bool shiftUp = false)
		{
			int currentIndex = CurrentView.MapLayers.IndexOf(CurrentView.ActiveLayer);
			int newIndex = shiftUp ? currentIndex - 1 : currentIndex + 1;
			if (newIndex < 0 || newIndex >= CurrentView.MapLayers.Count)
				return;
			// Layers move only among layers of the same VectorTypes, so a layer never crosses into
			// another group.
			if (CurrentView.ActiveLayer.VectorTypes != CurrentView.MapLayers[newIndex].VectorTypes)
				return;

			// The move is hushed, and the layer redraws once afterwards.
			using (new HushHelper(MapLayer.UpdateHushSync))
				CurrentView.MapLayers.Move(CurrentView.ActiveLayer, newIndex);

			CurrentView.ActiveLayer.Update();
		}

		/// <summary>
		/// The layer is made visible before its properties form opens.
		/// </summary>
		private void ShowLayerProperties(RSMapLayer layer)
		{
			// show the form
			if (!layer.Visible)
				layer.Visible = true;

			LayerPropertiesForm layerPropertiesForm =
				LayerPropertiesForm.Create(layer);

			// When RSLayerType.ID is above 1000, an AddCustomLayerForm is embedded in a new
			// "Custom Layer" tab. The check on the tab text prevents a second tab when the
			// returned form already has one.
			if (layer.RSLayerType.ID > 1000 &&
			    !layerPropertiesForm.LayerPropertiesControl.LayerPropertiesTabControl.Controls.OfType<TabPage>().Any(tp => tp.Text == "Custom Layer"))
			{
		
				AddCustomLayerForm child = new AddCustomLayerForm(ViewManager, layer.RSLayerType, false);
				// A Form can be placed inside a control only when TopLevel is false. WinForms
				// rejects adding a top-level form to a control.
				child.TopLevel = false;
				child.FormBorderStyle = FormBorderStyle.None;
				child.AutoSize = true;
				child.AutoSizeMode = AutoSizeMode.GrowAndShrink;
				child.Dock = DockStyle.Fill;

				TabPage myTabPage = new TabPage();
				myTabPage.Text = "Custom Layer";
				myTabPage.TabIndex = 3;
				myTabPage.Controls.Add(child);

				layerPropertiesForm.LayerPropertiesControl.LayerPropertiesTabControl.Controls.Add(myTabPage);

				child.Show();
			}

			// The form is added to OwnedForms only when it has no owner and is not already among
			// this form's owned forms. This prevents duplicate ownership when the same form is
			// shown again.
			var alreadyIsOwned = layerPropertiesForm.Owner != null;

			if (!alreadyIsOwned)
			{
				foreach (Form ownedForm in OwnedForms)
				{
					if ((ownedForm is LayerPropertiesForm) && (ownedForm == layerPropertiesForm))
					{
						alreadyIsOwned = true;
						break;
					}
				}
			}

			if (!alreadyIsOwned)
				AddOwnedForm(layerPropertiesForm);

			// An already visible form is only focused, not shown again.
			if (!layerPropertiesForm.Visible)
				layerPropertiesForm.Show();

			layerPropertiesForm.Focus();
		}

		/// <summary>
		/// Errors from the builder are reported in a message instead of being thrown.
		/// </summary>
		private void ShowLegendBuilder(RSMapLayer layer)
		{
			try
			{
				//assign symbology
				layer.LegendManager.ShowLegendBuilder();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Shows or hides the items that need a selected layer. Add Layer and the Move Layer items
		/// are left out, so they stay visible at all times.
		/// </summary>
		private void ToggleMapLayerItems(bool show)
		{
			_LegendBuilderContextMenuItem.Visible = show;
			_LegendApplyContextMenuItem.Visible = show;
			_LegendClearContextMenuItem.Visible = show;
			_LegendDeleteContextMenuItem.Visible = show;
			_LayersContextMenuStripSeparator2.Visible = show;
			_RemoveLayerToolStripMenuItem.Visible = show;
			_LayerPropertiesToolStripMenuItem.Visible = show;
			_ToolStripSeparator1.Visible = show;
			_ZoomToSelectionMenuItem.Visible = show;
			_ZoomToExtentsMenuItem.Visible = show;
		}

		/// <summary>
		/// The chained assignments show or hide each import item together with its separator, in
		/// both the menu and the toolbar.
		/// </summary>
		private void ToggleImportLayerItems(bool show)
		{
			_ImportDataToolStripMenuItem.Visible = _ImportSeperator.Visible = show;
			_ImportDataToolStripButton.Visible = _ImportDataSeparator.Visible = show;
		}

		/// <summary>
		/// Only unsubscribes and disposes the binder. The list items stay until the next bind
		/// clears them.
		/// </summary>
		private void UnbindFromCurrentView()
		{
			if (_CurrentView != null)
		 		_CurrentView.PropertyChanged -= _CurrentView_PropertyChanged;

			if (_ListViewBinder != null)
			{
				_ListViewBinder.Dispose();
				_ListViewBinder = null;
			}
		}

		private void _CurrentView_MultipleLayersRemovedStarting(object sender, EventArgs e)
		{
			_ListViewLayers.Visible = false;
		}

		private void _CurrentView_MultipleLayersRemovedFinished(object sender, EventArgs e)
		{
			_ListViewLayers.Visible = true;
		}

		/// <summary>
		/// Builtin layers set the visible extent directly. Other layers have their extent converted
		/// from their DRAROVELLayer's coordinate system to the viewer's. The finally block restores
		/// the cursor on both paths, including the early return.
		/// </summary>
		private void ZoomToLayerExtents()
		{
			if (CurrentView == null || CurrentView.IsDisposed || CurrentView.IsDisposing)
				return;

			Cursor oldCursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;

				if (CurrentView.ActiveLayer is BuiltinMapLayer)
				{
					_ViewManager.Viewer.VisibleExtent = CurrentView.ActiveLayer.Extent;
					return;
				}

				Extent convertedLayerExtent = (Extent) _ViewManager.Viewer.CS.ExtentFromCS(CurrentView.ActiveLayer.DRAROVELLayer.CS, CurrentView.ActiveLayer.Extent);
				_ViewManager.Viewer.VisibleExtent = convertedLayerExtent;
			}
			finally
			{
				Cursor = oldCursor;
			}
		}

		/// <summary>
		/// Does nothing when the viewer is empty. Otherwise the current view zooms to its selection
		/// while the wait cursor is shown.
		/// </summary>
		private void ZoomToSelection()
		{
			if (_ViewManager.Viewer.IsEmpty)
				return;

			Cursor oldCursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				CurrentView.ZoomToSelection();
			}
			finally
			{
				Cursor = oldCursor;
			}
		}

		/// <summary>
		/// Switches views in a fixed order. The manager's view is cleared before the old view is
		/// disposed, so bound handlers let go of it first. The new view is created, made current,
		/// saved as the user's default in a database transaction, and the map is repositioned. The
		/// visible-extent handler is hooked last.
		/// </summary>
		private void _SelectViewToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				View oldView = this.ViewManager.CurrentView;

				// Dispose the old view
				this.ViewManager.CurrentView = null;

				oldView.Dispose();

				// Load up the new view
				ViewInfo viewInfo = (ViewInfo)_SelectViewToolStripComboBox.SelectedItem;
				View newView = View.Create(viewInfo, this, this.ViewManager.Viewer, ViewManager.LoadedPluginsInfo);
				this.ViewManager.CurrentView = newView;

				// Save the new view as the user's default
				CoreUtils.GlobalUserInfo.CurrentViewInfo = viewInfo;

				DALBase.ExecuteDbTransaction(transaction => CoreUtils.GlobalUserInfo.Save(transaction), CoreUtils.GlobalUserInfo.ConnectionInfo);

				// Reposition the map to the new view's visible extent
				this.ViewManager.Viewer.Reposition();

				newView.HookupVisibleExtentChangedHandler();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex);
			}
		}

		#endregion

		#region Overriden methods
		/// <summary>
		/// Each helper is disposed in its own try block, so one failure does not stop the rest.
		/// Failures are written to Trace, except for components, whose exceptions are dropped
		/// without a trace.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					try
					{
						components.Dispose();
					}
					catch
					{
					}
				}
				if (_ListViewDragDropHelper != null)
				{
					try
					{
						_ListViewDragDropHelper.Dispose();
					}
					catch (Exception ex)
					{
						Trace.WriteLine(string.Format("Swallowed exception ({0}) trying to dispose of ListViewDragDropHelper: {1}", ex.GetType().Name, ex.ToHumanReadableString()), typeof(MapLayersForm).Name);
					}
				}

				_ListViewDragDropHelper = null;

				if (_ToolStripStateHelper != null)
				{
					try
						{
							_ToolStripStateHelper.Dispose();
						}
					catch (Exception ex)
					{
						Trace.WriteLine(string.Format("Swallowed exception ({0}) trying to dispose of ToolStripDockStateHelper: {1}", ex.GetType().Name, ex.ToHumanReadableString()), typeof(MapLayersForm).Name);
					}
				}

				_ToolStripStateHelper = null;

				if (_ListViewBinder != null)
				{
					try
					{
						_ListViewBinder.Dispose();
					}
					catch (Exception ex)
					{
						Trace.WriteLine(string.Format("Swallowed exception ({0}) trying to dispose of ListViewBinder: {1}", ex.GetType().Name, ex.ToHumanReadableString()), typeof(MapLayersForm).Name);
					}
				}

				_ListViewBinder = null;

				try
				{
					// Setting ViewManager to null unsubscribes from CurrentViewChanged and unbinds
					// the view through the property setters.
					ViewManager = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine(string.Format("Swallowed exception ({0}) trying to unhook from ViewManager: {1}", ex.GetType().Name, ex.ToHumanReadableString()), typeof(MapLayersForm).Name);
				}

			}
			base.Dispose(disposing);
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Every property change calls SetActiveLayer, whatever the property name is.
		/// </summary>
		private void _CurrentView_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				SetActiveLayer();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Requests a Move effect, which matches the effect DragOver gives to dragged layers.
		/// </summary>
		private void _ListViewDragDropHelper_DragStartDataRequest(DragDropDataRequestEventArgs e)
		{
			try
			{
				e.DragDropEffects = DragDropEffects.Move;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// The helper's X and Y are used as list coordinates as they are. Returns without setting
		/// Data when no item is under the pointer or its Tag is not a layer.
		/// </summary>
		private void _ListViewDragDropHelper_MouseDownDataRequest(DragDropDataRequestEventArgs e)
		{
			try
			{
				ListViewItem item = _ListViewLayers.GetItemAt(e.X, e.Y);

				if (item == null)
					return;

				RSMapLayer layer = item.Tag as RSMapLayer;

				if (layer == null)
					return;

				e.Data = layer;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Sets localized captions. Items that open a dialog get a trailing "...".
		/// </summary>
		private void Form_Load(object sender, EventArgs e)
		{
			try
			{
				_LegendBuilderContextMenuItem.Text = Localization.LegendBuilder + "...";
				_LegendBuilderToolStripMenuItem.Text = Localization.LegendBuilder + "...";

				_LegendApplyContextMenuItem.Text = Localization.ApplySavedLegend + "...";
				_LegendApplyToolStripMenuItem.Text = Localization.ApplySavedLegend + "...";

				_LegendClearContextMenuItem.Text = Localization.ClearLegend + "...";
				_LegendClearToolStripMenuItem.Text = Localization.ClearLegend + "...";

				_AddLayerToolStripMenuItem.Text = Localization.AddLayer + "...";

				_RemoveLayerToolStripMenuItem.Text = Localization.RemoveLayer;
				_RemoveLayerToolStripButton.Text = Localization.RemoveLayer;

				_LayerPropertiesToolStripButton.Text = Localization.LayerProperties + "...";
				_LayerPropertiesToolStripMenuItem.Text = Localization.LayerProperties + "...";

				_LegendBuilderContextMenuItem.ToolTipText = Localization.LegendOptions;
				_AddLayerToolStripMenuItem.ToolTipText = Localization.AddLayerToMap;
				_AddLayerToolStripButton.ToolTipText = Localization.AddLayerToMap;
				_RemoveLayerToolStripMenuItem.ToolTipText = Localization.RemoveSelectedLayer;
				_LayerPropertiesToolStripMenuItem.ToolTipText = Localization.ViewEditLayerProperties;
				_RemoveLayerToolStripButton.ToolTipText = Localization.DeleteLayersFromMap;
				_LayerPropertiesToolStripButton.ToolTipText = Localization.ViewEditLayerProperties;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// With no selection, both import and layer items are hidden. A non-importable layer shows
		/// only the layer items. An importable layer gets retitled import text and shows the import
		/// items as well as the layer items.
		/// </summary>
		private void _LayersContextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			try
			{
				if (SelectedListViewLayer == null)
				{
					ToggleImportLayerItems(false);
					ToggleMapLayerItems(false);
					return;
				}

				RSMapLayer mapLayer = SelectedListViewLayer;

				if (!mapLayer.IsImportable)
				{
					ToggleImportLayerItems(false);
					ToggleMapLayerItems(true);
					return;
				}

				// The menu item's caption is rebuilt each time the menu opens, so it reflects
				// whether the layer holds data.
				_ImportDataToolStripMenuItem.Text = CreateImportableLayerText(mapLayer);
				ToggleImportLayerItems(true);
				ToggleMapLayerItems(true);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		// one per menu item to make things easier
		private void _LayersButtonMenu_Click(object sender, EventArgs e)
		{
			if (_ViewManager == null)
				return;

			if (_ViewManager.CurrentView == null)
				return;

			try
			{
				// Add Layer is checked before the selection test, so it works with nothing
				// selected. It is outside the else-if chain, so execution continues to that test
				// afterwards.
				if ((sender == _AddLayerToolStripButton) ||
				    (sender == _AddLayerToolStripMenuItem))
				{
					AddLayerToMap();
				}

				if (SelectedListViewLayer == null)
					return;

				if ((sender == _LayerPropertiesToolStripButton) ||
				         (sender == _LayerPropertiesToolStripMenuItem))
				{
					ShowLayerProperties(SelectedListViewLayer);
				}
				else if (sender == _MoveLayerUpToolStripButton)
				{
					ShiftCurrentLayer(shiftUp: true);
				}
				else if (sender == _MoveLayerDownToolStripButton)
				{
					ShiftCurrentLayer(false);
				}
				else if (sender == _MoveLayerUpToolStripMenuItem)
				{
					ShiftCurrentLayer(shiftUp: true);
				}
				else if (sender == _MoveLayerDownToolStripMenuItem)
				{
					ShiftCurrentLayer(false);
				}
				else if ((sender == _LegendBuilderToolStripMenuItem) ||
				         (sender == _LegendBuilderContextMenuItem))
				{
					ShowLegendBuilder(SelectedListViewLayer);
				}
				else if ((sender == _LegendApplyToolStripMenuItem) ||
				         (sender == _LegendApplyContextMenuItem))
				{
					ApplySavedLegend(SelectedListViewLayer);
				}
				else if ((sender == _LegendClearToolStripMenuItem) ||
				         (sender == _LegendClearContextMenuItem))
				{
					ClearLegend(SelectedListViewLayer);
				}
				else if ((sender == _LegendDeleteToolStripMenuItem) ||
				         (sender == _LegendDeleteContextMenuItem))
				{
					DeleteSavedLegend(SelectedListViewLayer);
				}
				else if (sender == _RemoveLayerToolStripMenuItem)
				{
					RemoveLayerFromMap(SelectedListViewLayer);
				}
				else if (sender == _RemoveLayerToolStripButton)
				{
					// The multi-remove button shows the last-layer ViewException as a Hand box.
					// Other ViewExceptions are rethrown to the outer catch.
					try
					{
						RemoveLayersFromMap();
					}
					catch (ViewException evex)
					{
						if (evex.Message.StartsWith("Unable to remove last layer"))
						{
							MessageBox.Show(this, evex.Message, "Removal of last layer cancelled", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
						else
						{
							throw;
						}
					}
				}
				else if ((sender == _ImportDataToolStripMenuItem) ||
				         (sender == _ImportDataToolStripButton))
				{
					// Import acts on the active layer. A Bridge import runs only when
					// CurrentFrameworkIsRenteno is set. Bridge and Crash imports empty the
					// framework data folder before each plugin imports its static data.
					if (_CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Bridge)
					{
						if (Utils.Plugins.PluginExistsForModule(RoadsoftModuleType.Bridge))
						{
							if (!_ViewManager.CurrentFrameworkIsRenteno)
							{
								return;
							}

							if (Directory.Exists(SharedUtils.FrameworkDataLocalFolder))
							{
								SharedUtils.EmptyFolder(SharedUtils.FrameworkDataLocalFolder);
							}

							foreach (var pluginInfo in Utils.Plugins[RoadsoftModuleType.Bridge])
							{
								pluginInfo.ImportStaticData();
							}
						}
					}
					else if (_CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Crash)
					{
						if (Utils.Plugins.PluginExistsForModule(RoadsoftModuleType.Crash))
						{
							if (Directory.Exists(SharedUtils.FrameworkDataLocalFolder))
								SharedUtils.EmptyFolder(SharedUtils.FrameworkDataLocalFolder);

							foreach (var pluginInfo in Utils.Plugins[RoadsoftModuleType.Crash])
								pluginInfo.ImportStaticData();
						}
					}
					else if (_CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.JALLETECCurve)
					{
						// The JALLETECCurve layer is populated only when the active layer really
						// is a JALLETECCurveMapLayer. Otherwise nothing happens.
						if (_CurrentView.ActiveLayer is JALLETECCurveMapLayer)
						{
							((JALLETECCurveMapLayer)_CurrentView.ActiveLayer).PopulateLayer(_ViewManager, this);
						}
					}
					else
						_ViewManager.ImportDistributionLayer(SelectedListViewLayer);
				}
				else if (sender == _ManageLayersToolStripButton)
				{
					ManageLayers();
				}
				else if (sender == _ZoomToExtentsMenuItem)
				{
					ZoomToLayerExtents();
				}
				else if (sender == _ZoomToSelectionMenuItem)
				{
					ZoomToSelection();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				// The app-wide wait cursor is reset after every action, whether it succeeded or
				// failed.
				Application.UseWaitCursor = false;
			}
		}

		/// <summary>
		/// Layer drags reorder the list, and anything else is handled as a file drop. DragEventArgs
		/// gives screen coordinates, so they are converted to list coordinates first.
		/// </summary>
		private void _ListViewLayers_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (IsDraggableItem(e.Data))
				{
					Point clientPoint = _ListViewLayers.PointToClient(new Point(e.X, e.Y));
					ListViewItem item = _ListViewLayers.GetItemAt(clientPoint.X, clientPoint.Y);

					if (item == null)
						return;

					RSMapLayer layer = item.Tag as RSMapLayer;

					if (layer == null)
						return;

					// The dragged layer takes the drop target's position. Dropping a layer on
					// itself, or on a layer of other VectorTypes, does nothing. For example, a
					// point layer dropped on a line layer stays where it was.
					int ix = CurrentView.MapLayers.IndexOf(layer);
					RSMapLayer itemToMove = (RSMapLayer)e.Data.GetData(e.Data.GetFormats()[0]);

					if (itemToMove == layer)
						return;

					if (layer.VectorTypes != itemToMove.VectorTypes)
						return;

					// The move is hushed, and the moved layer redraws once afterwards.
					using (new HushHelper(MapLayer.UpdateHushSync))
						CurrentView.MapLayers.Move(itemToMove, ix);

					itemToMove.Update();
				}
				else
					Utils.HandleMapLayerFileDrop(this, e);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Dragged layers get Move, files get Copy, and anything else is refused.
		/// </summary>
		private void _ListViewLayers_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				if (IsDraggableItem(e.Data))
					e.Effect = DragDropEffects.Move;
				else if (e.Data.GetDataPresent(DataFormats.FileDrop))
					e.Effect = DragDropEffects.Copy;
				else
					e.Effect = DragDropEffects.None;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Draws the checkbox and the text itself. The active layer is found by comparing display
		/// names case-insensitively, not by object reference.
		/// </summary>
		private void _ListViewLayers_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			try
			{
				bool activeLayer = e.Item.Text.Equals(_CurrentView.ActiveLayer.DisplayName,
															   StringComparison.OrdinalIgnoreCase);

				e.DrawBackground();

				// The checkbox is 16x16 at the item's top-left. The text starts 23 px to the right
				// and 1 px lower.
				var imageRect = new Rectangle(new Point(e.Bounds.Left, e.Bounds.Top), new Size(16, 16));
				var textRect = new Rectangle(e.Bounds.X + 23, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height);

				VisualStyleElement checkedElement = VisualStyleElement.Button.CheckBox.CheckedNormal;

				VisualStyleElement uncheckedElement = VisualStyleElement.Button.CheckBox.UncheckedNormal;

				// When visual styles or either checkbox element are unavailable, it falls back to
				// ControlPaint, and the active layer is highlighted with the system highlight
				// brushes.
				if (!VisualStyleRenderer.IsSupported || !VisualStyleRenderer.IsElementDefined(checkedElement) || !VisualStyleRenderer.IsElementDefined(uncheckedElement))
				{
					ButtonState state = ButtonState.Normal;

					if (e.Item.Checked)
						state |= ButtonState.Checked;

					Brush backBrush = SystemBrushes.Window;
					Brush textBrush = SystemBrushes.WindowText;

					if (activeLayer)
					{
						backBrush = SystemBrushes.Highlight;
						textBrush = SystemBrushes.HighlightText;
					}

					ControlPaint.DrawCheckBox(e.Graphics, imageRect, state);

					e.Graphics.FillRectangle(backBrush, textRect);

					e.Graphics.DrawString(e.Item.Text, e.Item.Font, textBrush, new PointF(textRect.X, textRect.Y));
				}
				else
				{
					VisualStyleRenderer renderer = new VisualStyleRenderer(e.Item.Checked ? checkedElement : uncheckedElement);

					renderer.DrawBackground(e.Graphics, imageRect);

					// With visual styles on, the active layer gets an etched border. The text then
					// moves 5 px further right, 28 px in total.
					if (activeLayer)
					{
						Edges borderLocations = Edges.Left | Edges.Top | Edges.Right | Edges.Bottom;

						renderer.DrawEdge(e.Graphics, textRect, borderLocations, EdgeStyle.Etched, EdgeEffects.FillInterior);
					}

					textRect = new Rectangle(new Point(textRect.Location.X + 5, textRect.Location.Y), new Size(textRect.Size.Width - 5, textRect.Size.Height));

					renderer.DrawText(e.Graphics, textRect, e.Item.Text);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Makes the selected layer the current view's ActiveLayer. Empty selections are ignored,
		/// so clicking blank space keeps the active layer.
		/// </summary>
		private void _listViewLayers_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (SelectedListViewLayer == null)
					return;

				if (_ViewManager == null)
					return;

				if (_ViewManager.CurrentView == null)
					return;

				_ViewManager.CurrentView.ActiveLayer = SelectedListViewLayer;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Passes the manager's new view through the CurrentView setter, which unbinds the old view
		/// and binds the new one.
		/// </summary>
		private void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
		{
			try
			{
				CurrentView = _ViewManager.CurrentView;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion

		#region Designer
		/// <summary>
		/// Builds the layout. The list uses Details view with hidden headers, checkboxes and single
		/// selection. The form has no close button and docks left by default.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapLayersForm));
			this._ListViewLayers = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this._LayersContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._ImportDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ImportSeperator = new System.Windows.Forms.ToolStripSeparator();
			this._LegendBuilderContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._LegendApplyContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._LegendClearContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._LegendDeleteContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._LayersContextMenuStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this._AddLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._RemoveLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._LayerPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._ZoomToSelectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ZoomToExtentsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._MoveLayerUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._MoveLayerDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ToolStrip = new System.Windows.Forms.ToolStrip();
			this._ImportDataToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._ImportDataSeparator = new System.Windows.Forms.ToolStripSeparator();
			this._AddLayerToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._RemoveLayerToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._ManageLayersToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._LayerPropertiesToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._MoveLayerUpToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._MoveLayerDownToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._LegendToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this._LegendBuilderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._LegendApplyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._LegendClearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._LegendDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._SelectViewToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this._ToolStripContainer = new System.Windows.Forms.ToolStripContainer();
			this._LayersContextMenuStrip.SuspendLayout();
			this._ToolStrip.SuspendLayout();
			this._ToolStripContainer.ContentPanel.SuspendLayout();
			this._ToolStripContainer.TopToolStripPanel.SuspendLayout();
			this._ToolStripContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ListViewLayers
			// 
			this._ListViewLayers.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this._ListViewLayers.AllowDrop = true;
			this._ListViewLayers.AutoArrange = false;
			this._ListViewLayers.CheckBoxes = true;
			this._ListViewLayers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this._ListViewLayers.ContextMenuStrip = this._LayersContextMenuStrip;
			this._ListViewLayers.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ListViewLayers.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._ListViewLayers.FullRowSelect = true;
			this._ListViewLayers.GridLines = true;
			this._ListViewLayers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this._ListViewLayers.HideSelection = false;
			this._ListViewLayers.Location = new System.Drawing.Point(0, 0);
			this._ListViewLayers.MultiSelect = false;
			this._ListViewLayers.Name = "_ListViewLayers";
			this._ListViewLayers.Size = new System.Drawing.Size(336, 336);
			this._ListViewLayers.TabIndex = 1;
			this._ListViewLayers.UseCompatibleStateImageBehavior = false;
			this._ListViewLayers.View = System.Windows.Forms.View.Details;
			this._ListViewLayers.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this._ListViewLayers_DrawItem);
			this._ListViewLayers.SelectedIndexChanged += new System.EventHandler(this._listViewLayers_SelectedIndexChanged);
			this._ListViewLayers.DragDrop += new System.Windows.Forms.DragEventHandler(this._ListViewLayers_DragDrop);
			this._ListViewLayers.DragOver += new System.Windows.Forms.DragEventHandler(this._ListViewLayers_DragOver);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "";
			this.columnHeader1.Width = 269;
			// 
			// _LayersContextMenuStrip
			// 
			this._LayersContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ImportDataToolStripMenuItem,
            this._ImportSeperator,
            this._LegendBuilderContextMenuItem,
            this._LegendApplyContextMenuItem,
            this._LegendClearContextMenuItem,
            this._LegendDeleteContextMenuItem,
            this._LayersContextMenuStripSeparator2,
            this._AddLayerToolStripMenuItem,
            this._RemoveLayerToolStripMenuItem,
            this._LayerPropertiesToolStripMenuItem,
			this._MoveLayerUpToolStripMenuItem,
			this._MoveLayerDownToolStripMenuItem,
			this._ToolStripSeparator1,
			this._ZoomToSelectionMenuItem,
			this._ZoomToExtentsMenuItem});
			this._LayersContextMenuStrip.Name = "_LayersContextMenuStrip";
			this._LayersContextMenuStrip.Size = new System.Drawing.Size(204, 242);
			this._LayersContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._LayersContextMenuStrip_Opening);
			// 
			// _ImportDataToolStripMenuItem
			// 
			this._ImportDataToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.map_go;
			this._ImportDataToolStripMenuItem.Name = "_ImportDataToolStripMenuItem";
			this._ImportDataToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this._ImportDataToolStripMenuItem.Text = "Import Layer Data";
			this._ImportDataToolStripMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _ImportSeperator
			// 
			this._ImportSeperator.Name = "_ImportSeperator";
			this._ImportSeperator.Size = new System.Drawing.Size(200, 6);
			// 
			// _LegendBuilderContextMenuItem
			// 
			this._LegendBuilderContextMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.legend;
			this._LegendBuilderContextMenuItem.Name = "_LegendBuilderContextMenuItem";
			this._LegendBuilderContextMenuItem.Size = new System.Drawing.Size(203, 22);
			this._LegendBuilderContextMenuItem.Text = "Legend Builder...";
			this._LegendBuilderContextMenuItem.ToolTipText = "Legend Options";
			this._LegendBuilderContextMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _LegendApplyContextMenuItem
			// 
			this._LegendApplyContextMenuItem.Name = "_LegendApplyContextMenuItem";
			this._LegendApplyContextMenuItem.Size = new System.Drawing.Size(203, 22);
			this._LegendApplyContextMenuItem.Text = "Apply Saved Legend...";
			this._LegendApplyContextMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _LegendClearContextMenuItem
			// 
			this._LegendClearContextMenuItem.Name = "_LegendClearContextMenuItem";
			this._LegendClearContextMenuItem.Size = new System.Drawing.Size(203, 22);
			this._LegendClearContextMenuItem.Text = "Clear Legend...";
			this._LegendClearContextMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _LegendDeleteContextMenuItem
			// 
			this._LegendDeleteContextMenuItem.Name = "_LegendDeleteContextMenuItem";
			this._LegendDeleteContextMenuItem.Size = new System.Drawing.Size(203, 22);
			this._LegendDeleteContextMenuItem.Text = "Delete Saved Legend...";
			this._LegendDeleteContextMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _LayersContextMenuStripSeparator2
			// 
			this._LayersContextMenuStripSeparator2.Name = "_LayersContextMenuStripSeparator2";
			this._LayersContextMenuStripSeparator2.Size = new System.Drawing.Size(200, 6);
			// 
			// _AddLayerToolStripMenuItem
			// 
			this._AddLayerToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.add;
			this._AddLayerToolStripMenuItem.Name = "_AddLayerToolStripMenuItem";
			this._AddLayerToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this._AddLayerToolStripMenuItem.Text = "Add Layer...";
			this._AddLayerToolStripMenuItem.ToolTipText = "Add a layer to the map";
			this._AddLayerToolStripMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _RemoveLayerToolStripMenuItem
			// 
			this._RemoveLayerToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
			this._RemoveLayerToolStripMenuItem.Name = "_RemoveLayerToolStripMenuItem";
			this._RemoveLayerToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this._RemoveLayerToolStripMenuItem.Text = "Remove Layer";
			this._RemoveLayerToolStripMenuItem.ToolTipText = "Remove the selected layer from the map";
			this._RemoveLayerToolStripMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _LayerPropertiesToolStripMenuItem
			// 
			this._LayerPropertiesToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.options;
			this._LayerPropertiesToolStripMenuItem.Name = "_LayerPropertiesToolStripMenuItem";
			this._LayerPropertiesToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this._LayerPropertiesToolStripMenuItem.Text = "Layer Properties...";
			this._LayerPropertiesToolStripMenuItem.ToolTipText = "View/Edit selected layer\'s properties (Shape color, size, etc)";
			this._LayerPropertiesToolStripMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _ToolStripSeparator1
			// 
			this._ToolStripSeparator1.Name = "_ToolStripSeparator1";
			this._ToolStripSeparator1.Size = new System.Drawing.Size(200, 6);
			// 
			// _ZoomToSelectionMenuItem
			// 
			this._ZoomToSelectionMenuItem.Name = "_ZoomToSelectionMenuItem";
			this._ZoomToSelectionMenuItem.Size = new System.Drawing.Size(203, 22);
			this._ZoomToSelectionMenuItem.Text = "Zoom To Layer Selection";
			this._ZoomToSelectionMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _ZoomToExtentsMenuItem
			// 
			this._ZoomToExtentsMenuItem.Name = "_ZoomToExtentsMenuItem";
			this._ZoomToExtentsMenuItem.Size = new System.Drawing.Size(203, 22);
			this._ZoomToExtentsMenuItem.Text = "Zoom to Layer Extents";
			this._ZoomToExtentsMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _MoveLayerUpToolStripMenuItem
			// 
			this._MoveLayerUpToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.layer_up16;
			this._MoveLayerUpToolStripMenuItem.Name = "_MoveLayerUpToolStripMenuItem";
			this._MoveLayerUpToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this._MoveLayerUpToolStripMenuItem.Text = "Move Layer Up";
			this._MoveLayerUpToolStripMenuItem.ToolTipText = "Move layer one step up in the list";
			this._MoveLayerUpToolStripMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _MoveLayerDownToolStripMenuItem
			// 
			this._MoveLayerDownToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.layer_down16;
			this._MoveLayerDownToolStripMenuItem.Name = "_MoveLayerDownToolStripMenuItem";
			this._MoveLayerDownToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this._MoveLayerDownToolStripMenuItem.Text = "Move Layer Down";
			this._MoveLayerDownToolStripMenuItem.ToolTipText = "Move layer one step down in the list";
			this._MoveLayerDownToolStripMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _ToolStrip
			// 
			this._ToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ImportDataToolStripButton,
            this._ImportDataSeparator,
            this._AddLayerToolStripButton,
            this._RemoveLayerToolStripButton,
            this._ManageLayersToolStripButton,
            this._LayerPropertiesToolStripButton,
            this._MoveLayerUpToolStripButton,
            this._MoveLayerDownToolStripButton,
            this._LegendToolStripDropDownButton,
			this._SelectViewToolStripComboBox});
			this._ToolStrip.Location = new System.Drawing.Point(0, 0);
			this._ToolStrip.Name = "_ToolStrip";
			this._ToolStrip.Size = new System.Drawing.Size(336, 25);
			this._ToolStrip.Stretch = true;
			this._ToolStrip.TabIndex = 2;
			// 
			// _ImportDataToolStripButton
			// 
			this._ImportDataToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ImportDataToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ImportDataToolStripButton.Name = "_ImportDataToolStripButton";
			this._ImportDataToolStripButton.Size = new System.Drawing.Size(23, 22);
			this._ImportDataToolStripButton.Text = "Import Data";
			this._ImportDataToolStripButton.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _ImportDataSeparator
			// 
			this._ImportDataSeparator.Name = "_ImportDataSeparator";
			this._ImportDataSeparator.Size = new System.Drawing.Size(6, 25);
			// 
			// _AddLayerToolStripButton
			// 
			this._AddLayerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._AddLayerToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._AddLayerToolStripButton.Name = "_AddLayerToolStripButton";
			this._AddLayerToolStripButton.Size = new System.Drawing.Size(23, 22);
			this._AddLayerToolStripButton.Text = "Add Layer";
			this._AddLayerToolStripButton.ToolTipText = "Add a layer to the map";
			this._AddLayerToolStripButton.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _RemoveLayerToolStripButton
			// 
			this._RemoveLayerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._RemoveLayerToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._RemoveLayerToolStripButton.Name = "_RemoveLayerToolStripButton";
			this._RemoveLayerToolStripButton.Size = new System.Drawing.Size(23, 22);
			this._RemoveLayerToolStripButton.Text = "Delete Layer(s)";
			this._RemoveLayerToolStripButton.ToolTipText = "Delete one or more layers from the map";
			this._RemoveLayerToolStripButton.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _ManageLayersToolStripButton
			// 
			this._ManageLayersToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ManageLayersToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ManageLayersToolStripButton.Name = "_ManageLayersToolStripButton";
			this._ManageLayersToolStripButton.Size = new System.Drawing.Size(23, 22);
			this._ManageLayersToolStripButton.Text = "Manage Layers Visibility";
			this._ManageLayersToolStripButton.ToolTipText = "Manage Layer Visiblity: Show/Hide multiple layers at once.";
			this._ManageLayersToolStripButton.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _LayerPropertiesToolStripButton
			// 
			this._LayerPropertiesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._LayerPropertiesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._LayerPropertiesToolStripButton.Name = "_LayerPropertiesToolStripButton";
			this._LayerPropertiesToolStripButton.Size = new System.Drawing.Size(23, 22);
			this._LayerPropertiesToolStripButton.Text = "Properties";
			this._LayerPropertiesToolStripButton.ToolTipText = "View/Edit selected layer\'s properties (i.e. Shape color, size, etc.)";
			this._LayerPropertiesToolStripButton.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _MoveLayerUpToolStripButton
			// 
			this._MoveLayerUpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._MoveLayerUpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._MoveLayerUpToolStripButton.Name = "_MoveLayerUpToolStripButton";
			this._MoveLayerUpToolStripButton.Size = new System.Drawing.Size(23, 22);
			this._MoveLayerUpToolStripButton.Text = "Move layer one step up in the list";
			this._MoveLayerUpToolStripButton.ToolTipText = "Move layer one step up in the list";
			this._MoveLayerUpToolStripButton.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _MoveLayerDownToolStripButton
			// 
			this._MoveLayerDownToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._MoveLayerDownToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._MoveLayerDownToolStripButton.Name = "_MoveLayerDownToolStripButton";
			this._MoveLayerDownToolStripButton.Size = new System.Drawing.Size(23, 22);
			this._MoveLayerDownToolStripButton.Text = "Move layer one step down in the list";
			this._MoveLayerDownToolStripButton.ToolTipText = "Move layer one step down in the list";
			this._MoveLayerDownToolStripButton.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _LegendToolStripDropDownButton
			// 
			this._LegendToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._LegendToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._LegendBuilderToolStripMenuItem,
            this._LegendApplyToolStripMenuItem,
            this._LegendClearToolStripMenuItem,
            this._LegendDeleteToolStripMenuItem});
			this._LegendToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._LegendToolStripDropDownButton.Name = "_LegendToolStripDropDownButton";
			this._LegendToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this._LegendToolStripDropDownButton.Text = "Legend Options";
			// 
			// _LegendBuilderToolStripMenuItem
			// 
			this._LegendBuilderToolStripMenuItem.Name = "_LegendBuilderToolStripMenuItem";
			this._LegendBuilderToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this._LegendBuilderToolStripMenuItem.Text = "Legend Builder...";
			this._LegendBuilderToolStripMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _LegendApplyToolStripMenuItem
			// 
			this._LegendApplyToolStripMenuItem.Name = "_LegendApplyToolStripMenuItem";
			this._LegendApplyToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this._LegendApplyToolStripMenuItem.Text = "Apply Saved Legend...";
			this._LegendApplyToolStripMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _LegendClearToolStripMenuItem
			// 
			this._LegendClearToolStripMenuItem.Name = "_LegendClearToolStripMenuItem";
			this._LegendClearToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this._LegendClearToolStripMenuItem.Text = "Clear Legend";
			this._LegendClearToolStripMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _LegendDeleteToolStripMenuItem
			// 
			this._LegendDeleteToolStripMenuItem.Name = "_LegendDeleteToolStripMenuItem";
			this._LegendDeleteToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
			this._LegendDeleteToolStripMenuItem.Text = "Delete Saved Legend...";
			this._LegendDeleteToolStripMenuItem.Click += new System.EventHandler(this._LayersButtonMenu_Click);
			// 
			// _SelectViewToolStripComboBox
			// 
			this._SelectViewToolStripComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SelectViewToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._SelectViewToolStripComboBox.Name = "_SelectViewToolStripComboBox";
			this._SelectViewToolStripComboBox.Size = new System.Drawing.Size(125, 25);
			this._SelectViewToolStripComboBox.ToolTipText = "Change View.";
			// 
			// _ToolStripContainer.ContentPanel
			// 
			this._ToolStripContainer.ContentPanel.Controls.Add(this._ListViewLayers);
			this._ToolStripContainer.ContentPanel.Size = new System.Drawing.Size(336, 336);
			this._ToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ToolStripContainer.Location = new System.Drawing.Point(0, 0);
			this._ToolStripContainer.Name = "_ToolStripContainer";
			this._ToolStripContainer.Size = new System.Drawing.Size(336, 361);
			this._ToolStripContainer.TabIndex = 2;
			// 
			// _ToolStripContainer.TopToolStripPanel
			// 
			this._ToolStripContainer.TopToolStripPanel.Controls.Add(this._ToolStrip);
			// 
			// MapLayersForm
			// 
			this.AutoHidePortion = 0.2D;
			this.ClientSize = new System.Drawing.Size(336, 361);
			this.CloseButton = false;
			this.Controls.Add(this._ToolStripContainer);
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
						| WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
						| WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
						| WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MapLayersForm";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
			this.TabText = "Map Layers";
			this.Text = "Map Layers";
			this.Load += new System.EventHandler(this.Form_Load);
			this._LayersContextMenuStrip.ResumeLayout(false);
			this._ToolStrip.ResumeLayout(false);
			this._ToolStrip.PerformLayout();
			this._ToolStripContainer.ContentPanel.ResumeLayout(false);
			this._ToolStripContainer.TopToolStripPanel.ResumeLayout(false);
			this._ToolStripContainer.TopToolStripPanel.PerformLayout();
			this._ToolStripContainer.ResumeLayout(false);
			this._ToolStripContainer.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The list's items are created by the binder, and each item's Tag holds its RSMapLayer.
		/// </summary>
		private ListView _ListViewLayers;
		private ColumnHeader columnHeader1;
		private ToolStrip _ToolStrip;
		private ToolStripButton _AddLayerToolStripButton, _EditViewsToolStripButton;
		private ToolStripComboBox _SelectViewToolStripComboBox;
		private ToolStripButton _RemoveLayerToolStripButton;
		private ToolStripButton _LayerPropertiesToolStripButton;
		private ToolStripButton _MoveLayerUpToolStripButton;
		private ToolStripButton _MoveLayerDownToolStripButton;
		private ContextMenuStrip _LayersContextMenuStrip;
		private ToolStripMenuItem _AddLayerToolStripMenuItem;
		private ToolStripMenuItem _RemoveLayerToolStripMenuItem;
		private ToolStripMenuItem _LayerPropertiesToolStripMenuItem;
		private ToolStripMenuItem _LegendBuilderContextMenuItem;
		private ToolStripMenuItem _MoveLayerUpToolStripMenuItem;
		private ToolStripMenuItem _MoveLayerDownToolStripMenuItem;

		private ToolStripDropDownButton _LegendToolStripDropDownButton;
		private ToolStripMenuItem _LegendBuilderToolStripMenuItem;
		private ToolStripMenuItem _LegendApplyToolStripMenuItem;
		private ToolStripMenuItem _LegendClearToolStripMenuItem;
		private ToolStripSeparator _LayersContextMenuStripSeparator2;
		private ToolStripMenuItem _LegendApplyContextMenuItem;
		private ToolStripMenuItem _LegendClearContextMenuItem;
		private ToolStripMenuItem _ImportDataToolStripMenuItem;
		private ToolStripSeparator _ImportSeperator;
		private ToolStripButton _ImportDataToolStripButton;
		private ToolStripSeparator _ImportDataSeparator;
		private ToolStripContainer _ToolStripContainer;
		private ToolStripMenuItem _LegendDeleteContextMenuItem;
		private ToolStripMenuItem _LegendDeleteToolStripMenuItem;
		private ToolStripButton _ManageLayersToolStripButton;
		private ToolStripSeparator _ToolStripSeparator1;
		private ToolStripMenuItem _ZoomToSelectionMenuItem;
		private ToolStripMenuItem _ZoomToExtentsMenuItem;
		#endregion

	}
}
