using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.ExceptionHandling.WinForms;

using Microsoft.SqlServer.MessageBox;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using static LorlaRel.RENNORIX.DRAROVEL_Utils;

using VELVATEC.Common.DB;

using VELVATEC.Tatuk;
using VELVATEC.Tatuk.DragDrop;
using VELVATEC.Tatuk.Edit;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map.Translation;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Faults;

namespace VELVATEC.Roadsoft.Map
{
	/// <summary>
	/// The MapViewer Form contains the LorlaRel Map as well as the map toolbar, which is a strip of buttons 
	/// which contains the different map modes.
	/// </summary>
	public partial class MapViewerForm : RSLDCBaseDockableForm
	{
		/// <summary>
		/// called when a setting in our settings file has changed. This method looks for the
		/// coordinate format, the scalebar settings and the spatial selection info settings.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				// Changes are ignored while the scale bar key is hushed. Otherwise, updates made
				// while it is hushed would come back through this handler.
				if (HushHelper.IsKeyHushed(_ScaleBar))
				{
					return;
				}

				if (e.PropertyName.EqualsIgnoreCase(nameof(Properties.Settings.Default.CoordinateFormat)))
				{
					_CoordinateLabelFormat = (CoordinateFormat)Properties.Settings.Default.CoordinateFormat;
					_DecimalToolStripMenuItem.Checked = _CoordinateLabelFormat == CoordinateFormat.Decimal;
					_DegreesToolStripMenuItem.Checked = _CoordinateLabelFormat == CoordinateFormat.Degrees;
				}
				else if (e.PropertyName.EqualsIgnoreCase(nameof(Properties.Settings.Default.ScalebarVisible)))
				{
					_ScaleBar.Visible = Properties.Settings.Default.ScalebarVisible;
				}
				else if (e.PropertyName.EqualsIgnoreCase(nameof(Properties.Settings.Default.ScalebarUnits)))
				{
					_ScaleBar.Units = CSUnitsList.ByWKT(Properties.Settings.Default.ScalebarUnits);
				}
				else if(e.PropertyName.EqualsIgnoreCase(nameof(Properties.Settings.Default.SpatialSelectionInfoColor)) ||
					e.PropertyName.EqualsIgnoreCase(nameof(Properties.Settings.Default.SpatialSelectionInfoDistance)) ||
					e.PropertyName.EqualsIgnoreCase(nameof(Properties.Settings.Default.SpatialSelectionInfoUnits)))
				{
					// Settings changes re-run the spatial selection only when a shape is already
					// selected in single-selection mode. Otherwise there is nothing to redraw.
					if ((ViewManager.MapMode == MapMode.SingleElementSelection) && (ViewManager.CurrentShape != null))
					{
						OnEventHandlerEvent(SpatialSelectRequest);
					}
				}
			}
			catch(Exception exc)
			{
				// Errors are only traced, because this runs from a settings-change notification
				// and not from a user action.
				Trace.WriteLine(String.Format("Swallowed exception ({0}) handling Settings.PropertyChanged: {1}", exc.GetType().Name, exc.ToHumanReadableString()), "MapViewerForm");
			}
		}

		/// <summary>
		/// This event handler is called when the layer properties menu item is clicked on
		/// </summary>
		/// <param name="sender">Object sending the call</param>
		/// <param name="e">Arguments for event</param>
		void ShowLayerProperties(object sender, EventArgs e)
		{
			try
			{
				if (CurrentView == null)
				{
					return;
				}

				RSMapLayer layer = CurrentView.ActiveLayer;

				if (layer == null)
				{
					return;
				}

				// A hidden active layer is made visible before its properties are requested.
				if (layer.Visible == false)
				{
					layer.Visible = true;
				}

				try
				{
					OnEventHandlerEvent(LayerPropertiesFormRequest);
				}
				catch (Exception ex)
				{
					CommonUtils.DisplayException(ex, this);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void _SMSCrashInterfaceButton_Click(object sender, EventArgs e)
		{
			try
			{
				CrashMapLayer crashLayer = _ViewManager.CurrentView.ActiveLayer as CrashMapLayer;

				if (crashLayer == null)
				{
					return;
				}

				crashLayer.ShowSMSInterface();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void _StickySelectToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				_ViewManager.StickySelectionMode = _StickyModeToolStripMenuItem.Checked;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void ToggleLabels(object sender, EventArgs e)
		{
			try
			{
				// The same handler serves both menu items; the sender decides whether labels are
				// turned on or off.
				bool on = sender == _LabelsOnMenuItem;

				String message = String.Format(Localization.ToggleLabelsMessage, on ? Localization.On : Localization.Off) + Environment.NewLine + Environment.NewLine +
					Localization.Continue + "?";

				if (MessageBox.Show(this, message, Localization.ToggleLayerLabels, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				CurrentView.ToggleLayersLabelsVisible(on);

				_Viewer.Update();
			}
			catch(Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void MapToolbar_Button_Click(object sender, EventArgs e)
		{
			try
			{
				if (sender == _SelectDropDownButton)
				{
					// The select drop-down button's Tag carries the selection MapMode last chosen
					// from its menu.
					ViewManager.MapMode = (MapMode)_SelectDropDownButton.Tag;
				}
				else if (sender == _PanButton)
				{
					ViewManager.MapMode = MapMode.Pan;
				}
				else if (sender == _ZoomButton)
				{
					ViewManager.MapMode = MapMode.Zoom;
				}
				else if (sender == _ZoomExButton)
				{
					ViewManager.MapMode = MapMode.ZoomWithMouse;
				}
				else if (sender == _MeasureButton)
				{
					ViewManager.MapMode = MapMode.Measure;
				}
				else if (sender == _SingleSelectButton)
				{
					ViewManager.MapMode = MapMode.SingleElementSelection;
				}
				else if ((sender == _ClearSelectionButton) || (sender == _SelectClearToolStripMenuItem))
				{
					ClearSelection();
				}
				else if (sender == _FindButton)
				{
					// External layers use the local find form. Built-in layer types hand the find
					// over to their module.
					if (_CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.External)
					{
						FindFeaturesForm ff = new FindFeaturesForm(_CurrentView.ActiveLayer);
						ff.Show(this);
					}
					else
					{
						ViewManager.RequestFind(_CurrentView.ActiveLayer.RSLayerType.GetModuleForLayer());
					}
				}
				else if (sender == _ZoomOutButton)
				{
					ZoomOut();
				}
				else if (sender == _ZoomInButton)
				{
					ZoomIn();
				}
				else if (sender == _ZoomToFullExtentButton)
				{
					ZoomtoFullExtent();
				}
				else if (sender == _ZoomToSelectionButton)
				{
					ZoomToSelection();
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

		void _MapToolStrip_BeginDrag(object sender, EventArgs e)
		{
			try
			{
				// The viewer is locked and its layout suspended while the toolbar is dragged.
				// _MapToolStrip_EndDrag resumes and unlocks it in the reverse order.
				_Viewer.Lock();
				_Viewer.SuspendLayout();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void _MapToolStrip_EndDrag(object sender, EventArgs e)
		{
			try
			{
				ToolStrip ts = (ToolStrip)sender;

				// if toolbar is in non-default location, swap this back and forth
				ToggleToolstripImageText(ts);

				_Viewer.ResumeLayout();
				_Viewer.Unlock();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}


		/// <summary>
		/// This event handles drag and drop for the TatukInterface. Files being dragged over
		/// the mapview are accepted as a copy.
		/// </summary>
		/// <param name="sender">The object calling the event method</param>
		/// <param name="e">The event arguments</param>
		void _Viewer_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					e.Effect = DragDropEffects.Copy;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}

			}
			catch(Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// This event handles drag and drop for the TatukInterface. Files dropped in the
		/// mapview are handed on as map layer files.
		/// </summary>
		/// <param name="sender">The object calling the event method</param>
		/// <param name="e">The event arguments</param>
		void _Viewer_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				Utils.HandleMapLayerFileDrop(this, e);
			}
			catch(Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void _Viewer_MouseMove(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// Our viewmanager tells us that the mouse has moved over the map
		/// </summary>
		/// <param name="provider"></param>
		/// <param name="coordinate"></param>
		void _ViewManager_CoordinateChanged(ICoordinateProvider provider, VELVATECPoint coordinate)
		{
			try
			{
				SetStatusPanel(coordinate);
			}
			catch(Exception ex)
			{
				// The label shows the failure in place of coordinates, and the exception is only
				// traced so that mouse movement never raises dialogs.
				_MapCoordinatesLabel.Text = "Error In Map MouseMove";
				Trace.WriteLine(String.Format("Swallowed exception ({0}) trying to handle ViewManager.CoordinateChanged event: {1}",
					ex.GetType().Name, ex.ToHumanReadableString()), typeof(MapViewerForm).Name);
			}
		}

		void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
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

		void _ViewManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				if (e.PropertyName.Equals("MapMode", StringComparison.OrdinalIgnoreCase))
				{
					ToggleModeToolbarButtons();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// 
		/// MapModeCanChange is called to determine if it is ok to go into a MapModes.  If the form isn't visible we should
		/// not allow the change.  This fixed a problem were if the mapForm was closed while in a map mode other than pan,
		/// it would not restore to pan when the mapform is re-opened.
		void _ViewManager_MapModeChanging(object sender, ViewManager.MapModeChangingEventArgs e)
		{
			try
			{
				// A mode change is only checked while the form is visible. A hidden form lets the
				// change through, so closing the map in a non-pan mode does not stop pan from
				// being restored when it is reopened.
				if (Visible)
				{
					ViewManager.MapModeCanChange(e.MapMode);
				}
			}
			catch (Exception)
			{
				Debug.WriteLine("Let it fly");
			}
		}

		void _ViewModuleButton_Click(object sender, EventArgs e)
		{
			try
			{
				String delayedEventKey = "_ViewModuleButton_Click";

				// Only the first click queues the request. Further clicks within the 250 ms window
				// return true and are absorbed, so a burst of clicks raises ViewModuleRequest
				// once. The captured context makes the request run back on the calling thread.
				if (!DelayedEventHandler.DelayedEvent(this, delayedEventKey))
				{
					// Get current context.  Used to fire event on our commands thread context
					var context = SynchronizationContext.Current;

					// Queue some module switch fun
					DelayedEventHandler.DelayedEvent(this, delayedEventKey, context, 250,
						(Action)(() =>
						{
							OnEventHandlerEvent(ViewModuleRequest);
						}
					));
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// detect a middle mouse press to enable pan
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void _Viewer_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Middle)
			{
				// temporarily switch to pan mode
				_prevMode = ViewManager.MapMode;
				ViewManager.MapMode = MapMode.Pan;
				Viewer.ModeMouseButton = MouseButtons.Middle;
			}
			else if (e.Button == MouseButtons.Left && ViewManager.MapMode == MapMode.SingleElementSelection)
			{
				// Any earlier shape is cleared first, so a click on empty map leaves no shape
				// selected.
				ViewManager.CurrentShape = null;

				// the location of the click in map co-ords
				var mapPoint = _Viewer.ScreenToMap(new System.Drawing.Point(e.X, e.Y));
				var view = (DRAROVEL_Viewer)_Viewer;
				DRAROVEL_LayerVector layer = CurrentView?.ActiveLayer;

				if (layer == null)
				{
					return;
				}

				// The search tolerance is 5 screen pixels turned into map units by dividing by the
				// zoom. For example, at Zoom 0.5 the tolerance is 10 map units. Nothing is located
				// when the active layer is not a vector layer.
				var shape = layer.Locate(mapPoint, 5 / view.Zoom);

				if (shape != null)
				{
					// A copy is stored rather than the located shape itself, so CurrentShape does
					// not hold on to the layer's own instance. SpatialSelectRequest then works
					// from that copy.
					ViewManager.CurrentShape = shape.CreateCopy();

					OnEventHandlerEvent(SpatialSelectRequest);
				}
			}
		}

		void Viewer_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Middle)
				{
					ViewManager.MapMode = _prevMode;
					Viewer.ModeMouseButton = MouseButtons.Left;
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		void ZoomTo_Click(object sender, EventArgs e)
		{
			try
			{
				if (sender == _MapMenuZoomFullExtentMenuItem)
				{
					ZoomtoFullExtent();
				}
				else if (sender == _MapMenuZoomOutMenuItem)
				{
					ZoomOut();
				}
				else if (sender == _MapMenuZoomPreviousExtentMenuItem)
				{
					GotoPreviousExtent();
				}
				else if (sender == _MapMenuZoomSelectionMenuItem)
				{
					ZoomToSelection();
				}
			}
			catch(Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}
		/// <summary>
		/// Display the Drop down when hovering over the button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Menu_MouseHover(object sender, EventArgs e)
		{
			if (sender is ToolStripDropDownButton menu)
			{
				menu?.ShowDropDown();
			}

		}

		private void CheckForUnloadedLayers()
		{
			//
			// We don't check this if we're in the process of shutting down
			if (Disposing || IsDisposed)
			{
				return;
			}

			if (CurrentView == null)
			{
				return;
			}

			// Whether the user answers No, finishes relocating, or an exception is thrown, the
			// finally block removes every layer still in UnloadableLayers and then empties the
			// list. Layers that were not relocated are therefore removed from the view and are not
			// prompted for again.
			if (CurrentView.UnloadableLayers.Count > 0)
			{
				try
				{
					String message = String.Format("Cannot load {0} external layers.\r\n\r\n" +
						"Locate your missing layers by selecting 'Yes'. Choosing 'No' prevents Roadsoft from attempting to load " +
						"the layers in the future.", CurrentView.UnloadableLayers.Count);

					DialogResult dr = MessageBox.Show(this, message, "Locate Missing Layers?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

					if (dr == DialogResult.No)
					{
						return;
					}

					DALBase.ExecuteDbTransaction(CheckForUnlaodedLayersTransaction, CoreUtils.GlobalUserInfo.ConnectionInfo);
				}
				finally
				{
					//
					// Remove any unloaded layers we just couldn't reconnect to. Saying we're not prompting
					// was bad a long time ago. We need to handle (or do something) with these layers.
					try
					{
						//
						// Remove the layers that still don't exist
						for (int i = CurrentView.UnloadableLayers.Count-1; i >= 0; i--)
						{
							ExternalFileMapLayer extLayer = (ExternalFileMapLayer)CurrentView.UnloadableLayers[i];

							CurrentView.RemoveMapLayer(extLayer);
						}

						// Clear the list
						CurrentView.UnloadableLayers.Clear();
					}
					catch (Exception exc)
					{
						Trace.WriteLine(String.Format("Swallowed exception ({0}) trying to clear the list of unloadable layers: {1}",
							exc.GetType().Name, exc.ToHumanReadableString()), typeof(MapViewerForm).Name);
					}
				}
			}
		}

		/// <summary>
		/// Runs inside one database transaction, so every layer re-added below shares it. Walks the
		/// unloadable layers in order and lets the user point each at a new file. Picking a file
		/// with the same name as the original, case-insensitively, is accepted at once; a different
		/// name needs a Yes before it is used. The loop over one layer ends with namesDifferent
		/// true only when a file was accepted, which is what decides whether it is loaded.
		/// </summary>
		private void CheckForUnlaodedLayersTransaction(DbTransaction transaction)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = FileLayerFormat.GetFormatsFilter();
			dlg.Multiselect = false;

			int unfoundCount = 0;

			for (int i = 0; i < CurrentView.UnloadableLayers.Count; i++)
			{
				ExternalFileMapLayer extLayer = (ExternalFileMapLayer)CurrentView.UnloadableLayers[i];

				String msg = "External map layer '" + Path.GetFileNameWithoutExtension(extLayer.Filename) + "' could not be found." +
					"\r\n\r\nIt was last found at '" + extLayer.Filename + "' but now appears to be missing or you do not have " +
					"proper permission to read the layer's file(s)." +
					"\r\n\r\nPlease indicate where the file is now.";

				//
				// Warn the user we couldn't load the layer
				MessageBox.Show(this, msg, "FYI:", MessageBoxButtons.OK, MessageBoxIcon.Information);

				bool cancelBack = false;

				bool namesDifferent = false;

				DialogResult dr;

				while (!namesDifferent)
				{
					dlg.Title = "Original Filename: " + Path.GetFileName(extLayer.Filename);

					dr = dlg.ShowDialog(this);

					if (dr == DialogResult.Cancel)
					{
						unfoundCount++;

						msg = String.Format("'{0}' will not be loaded and Roadsoft won't ask you for it again.", Path.GetFileNameWithoutExtension(extLayer.Filename));

						ExceptionMessageBox emb = new ExceptionMessageBox(msg, "It's Gone:", ExceptionMessageBoxButtons.OK, ExceptionMessageBoxSymbol.Warning);
						emb.ShowToolBar = false;

						// The "ignore the rest" checkbox is only offered from the second cancelled
						// layer on. Checking it sets cancelBack, which ends the outer loop as
						// well.
						if (unfoundCount > 1)
						{
							emb.ShowCheckBox = true;
							emb.CheckBoxText = "Ignore Any More Unloaded External Layers";
						}

						dr = emb.Show(this);
						
						if (emb.IsCheckBoxChecked)
						{
							cancelBack = true;
						}
						
						break;
					}
					else
					{
						String selectedName = Path.GetFileName(dlg.FileName);
						String loadName = Path.GetFileName(extLayer.Filename);

						if (!selectedName.Equals(loadName, StringComparison.OrdinalIgnoreCase))
						{
							msg = "You choose '" + selectedName + "' while the original name was '" + loadName + "'." + Environment.NewLine + Environment.NewLine +
								"Are you sure this is correct layer?" + Environment.NewLine + Environment.NewLine +
								"(Yes loads the layer you've selected, No lets you pick another layer, and Cancel aborts loading any more unloaded layers.)";

							dr = MessageBox.Show(this, msg, "You Sure?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

							if (dr == DialogResult.Cancel)
							{
								cancelBack = true;
								break;
							}
							else if (dr == DialogResult.No)
							{
								// Going back to the top of the while loop reopens the file dialog
								// for the same layer.
								continue;
							}						
						}

						namesDifferent = true;
					}
				}

				if (cancelBack)
				{
					break;
				}

				//
				// We have a file, set it, destroying any old layer in the process
				if (namesDifferent)
				{
					try
					{
						AddLayerForm.AddExternalLayer(dlg.FileName, extLayer.DisplayName, _ViewManager, transaction);
					}
					catch (MapException ex)
					{
						msg = string.Format("Failed to load to load '{0}'.{1}{1} What woud you like to do?", dlg.FileName, Environment.NewLine);

						ExceptionMessageBox emb = new ExceptionMessageBox(msg, "Load Failed:", ExceptionMessageBoxButtons.Custom, ExceptionMessageBoxSymbol.Error);
						emb.SetButtonText("Show Failure Details", "Specify A Different File", "Ignore");
						emb.ShowToolBar = false;

						emb.Show(this);

						if (emb.CustomDialogResult == ExceptionMessageBoxDialogResult.Button1)
						{
							CommonUtils.DisplayException(ex, this);

							msg = String.Format("Would you like to try specifying a file for '{0}' again?", Path.GetFileNameWithoutExtension(extLayer.Filename));

							dr = MessageBox.Show(this, msg, "Try Again?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

							if (dr != DialogResult.Yes)
							{
								// Moving on without stepping i back leaves this layer unresolved;
								// it is removed along with the rest when the caller's finally
								// block empties the list.
								continue;
							}
							else
							{
								// Stepping i back before continue makes the for loop revisit the
								// same layer, so the user is asked for its file again.
								i--;
								continue;
							}
						}
						else if (emb.CustomDialogResult == ExceptionMessageBoxDialogResult.Button2)
						{
							i--;
							continue;
						}
					}
				}
			}
		}

		private void ClearSelection()
		{
			RSMapLayer curLayer = _ViewManager.CurrentView.ActiveLayer;

			// Clearing is skipped for a layer that is missing, disposed, being disposed, or not
			// open.
			if (curLayer == null || curLayer.IsDisposed || curLayer.IsDisposing || !curLayer.IsOpen)
			{
				return;
			}

			curLayer.ClearSelections();
		}

		private void GotoPreviousExtent()
		{
			// An empty viewer has no extent history to go back to.
			if (_Viewer.IsEmpty)
			{
				return;
			}

			// The previous cursor is restored in finally, so a failure does not leave the wait
			// cursor showing.
			Cursor oldCursor = this.Cursor;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				CurrentView.GotoPreviousExtent();
			}
			finally
			{
				this.Cursor = oldCursor;
			}
		}

		public void InitializeMapViewer(ViewManager viewManager)
		{
			if (viewManager == null)
			{
				throw new ArgumentNullException("viewManager");
			}

			ViewManager = viewManager;

			// Only built-in layers whose filter has a non-zero ID and that are flagged for reapply
			// get their filter run again on startup.
			var layersToReapply = ViewManager.CurrentView.MapLayers.Where(l => l is BuiltinMapLayer && l.FilterBuilder != null && l.FilterBuilder.ID != 0 && ((BuiltinMapLayer)l).ReapplyFilter).ToList();

			if (layersToReapply.Count > 0)
			{
				ReapplyMapViewerFilters(layersToReapply);
			}
		}

		public void ReapplyMapViewerFilters(List<RSMapLayer> layersToReapply)
		{
			using (var progress = new ProgressHelper("Initializing Map: Filtering Shapes"))
			{
				var itemIndex = 0;
				var totalItems = layersToReapply.Count;

				foreach (var layer in layersToReapply)
				{
					itemIndex++;

					// The percentage uses integer arithmetic. For example, the 2nd of 3 layers
					// gives 2*100/3 = 66.
					progress.SetSubStatus(layer.DisplayName, itemIndex * 100 / totalItems);

					try
					{
						layer.FilterBuilder.ApplyFilter(SynchronizationContext.Current);
					}
					catch (Exception ex)
					{
						// Each layer's failure is shown on its own and does not stop the remaining
						// layers from being filtered.
						CommonUtils.DisplayException(ex, this);
					}
				}

				progress.HideSubProgress();
			}
		}

	}
}
