/*
 * Handles the map viewer form's events: layer events from the current map view, reordering of the
 * layer list, form load and first show, and clicks on toolbar buttons and context menus. Most
 * handlers wrap their work in try/catch and pass failures to CommonUtils.DisplayException with
 * this form as owner, so errors are shown rather than thrown back into WinForms. Requests for
 * other windows (selection info, legend, minimap, view module) are raised through
 * OnEventHandlerEvent rather than opened here. Load prepares the viewer and localized texts; Shown
 * then sets the extent, runs startup tasks and only afterwards subscribes to settings changes.
 * Session choices live in the _IgnoreEmptyImportableLayer and _ImportLayerAfterIgnore fields;
 * scalebar units, scalebar visibility and coordinate format are kept in
 * Properties.Settings.Default.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using System.Threading;
using System.Data.Common;
using VELVATEC.Roadsoft.Core;

using VELVATEC.Common.DBUtils;
using VELVATEC.Common.Controls;
using VELVATEC.Common.ControlsUtils;
using VELVATEC.Common.MapUtils;
using VELVATEC.Common.ModuleUtils;
using VELVATEC.Common.Extensions;

using VELVATEC.Tatuk;
using Microsoft.SqlServer.MessageBox;
using System.Transactions;
using VELVATEC.Roadsoft.Core.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Entity.View;
using DALRINOR.SmartPropertyGrid;

#endregion

namespace VELVATEC.Roadsoft.Map
{
    public partial class MapViewerForm : RSLDCBaseDockableForm
    {
        #region Event-Handlers and Callbacks for GIS function

        /// <summary>
        /// Runs when the view reports an empty importable layer. The two session flags decide the
        /// flow: both false asks the user, ignore with import imports silently, and ignore without
        /// import returns at once. Importing then follows one of two paths. If the layer's
        /// Importable flags include StaticLayer, Bridge and Crash layers call ImportStaticData on
        /// every plugin registered for their module, and a JALLETECCurve layer fills itself. Any
        /// other layer is imported from the framework distribution.
        /// </summary>
        void _CurrentView_EmptyImportableLayerAdded(RSMapLayerEventArgs e)
        {
            // Any failure after this point is shown and the layer is then removed from the current
            // view, so an empty layer that failed to import is not left in the list.
            try
            {
                // If ignoring, then don't carry on...
                if (_IgnoreEmptyImportableLayer && !_ImportLayerAfterIgnore) return;

                // Importing built-in layer data is offered only for the Renteno framework; for
                // any other framework the empty layer is left as it is.
                if (!_ViewManager.CurrentFrameworkIsRenteno) return;

                // DO NOT import layer data if in read-only database...
                if (CoreUtils.GlobalUserInfo.ReadOnly)
                {
                    // This check comes before the prompt, so in a read-only database the warning
                    // appears for every empty layer. That includes the case where the user earlier
                    // ticked "don't ask" and answered Yes.
                    MessageBox.Show(this, "You may not load layer data to a read-only database.", "Database is Read-Only", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // If we are not ignoring, the offer the user the
                // choice to 'load' the layer data...
                if (!_IgnoreEmptyImportableLayer)
                {
                    // Show a message-box to ask if they would like to
                    // load the layer data right now or on-demand (via right-click popup menu)
                    string msg = string.Format("The {0} layer is an importable layer that's included with your Framework distribution.{1}It is currently empty and no data can be shown.{1}{1}Would you like to import data for this layer now?", e.Layer.DisplayName, Environment.NewLine);

                    // ExceptionMessageBox is used instead of MessageBox because it offers the
                    // "don't ask again" checkbox; Show returns the Yes/No result, which is kept in
                    // dr.
                    var emsb = new ExceptionMessageBox(msg, "Load Layer Data?", ExceptionMessageBoxButtons.YesNo, ExceptionMessageBoxSymbol.Question);
                    emsb.ShowToolBar = false;
                    emsb.ShowCheckBox = true;
                    emsb.CheckBoxText = "Don't ask me again for this session.";
                    DialogResult dr = emsb.Show(this);

                    // Test ignore checkbox
                    if (emsb.IsCheckBoxChecked)
                    {
                        // Ticking the box fixes the answer for the rest of the session. Yes then
                        // imports each later empty layer without asking, and No skips each one
                        // without asking, because of the early return at the top.
                        _IgnoreEmptyImportableLayer = true;
                        _ImportLayerAfterIgnore = dr == DialogResult.Yes;

                        // Tell the user where he can find the option to import
                        // at a later time... his choice to ignore is recorded and
                        // we won't ask him again until the session is restarted...
                        if (!_ImportLayerAfterIgnore)
                        {
                            // This hint is shown only when the user both ticked the box and
                            // answered No, since that is the only case in which later layers are
                            // skipped silently.
                            msg = "If you would like to import the layer's data later on, you can." + Environment.NewLine + Environment.NewLine +
                                  "Simply right-click the map layer in the map-layers list and choose the 'Import Data' option.";

                            // emsb is reused for the hint, but the first answer was already
                            // captured in dr, so the No test below still uses the original reply.
                            emsb = new ExceptionMessageBox(msg, "FYI:", ExceptionMessageBoxButtons.OK, ExceptionMessageBoxSymbol.Information);
                            emsb.ShowToolBar = false;
                            emsb.ShowCheckBox = false;
                            emsb.Show(this);
                        }
                    }

                    // Test response...
                    if (dr == DialogResult.No) return;
                }

                // If we are here, we are either importing right away,
                // or the user decided to do so after clicking "yes" on
                // the message-box -or- during the current session....

                Importable it = e.Layer.GetImportableType();

                // Some layers handle STATIC loading and have plugin support...
                if ((it & Importable.StaticLayer) == Importable.StaticLayer)
                {
                    // Better be one...
                    if (e.Layer.RSLayerType == RoadsoftLayerType.Bridge && Utils.Plugins.PluginExistsForModule(RoadsoftModuleType.Bridge))
                        foreach (var imm in Utils.Plugins[RoadsoftModuleType.Bridge])
                            imm.ImportStaticData();

                    // Could be...
                    if (e.Layer.RSLayerType == RoadsoftLayerType.Crash && Utils.Plugins.PluginExistsForModule(RoadsoftModuleType.Crash))
                        foreach (var imm in Utils.Plugins[RoadsoftModuleType.Crash])
                            imm.ImportStaticData();

                    // This is just creating the jalletec curve layers -- no real static layer plugin but hooking it up here
                    if (e.Layer.RSLayerType == RoadsoftLayerType.JALLETECCurve && e.Layer is JALLETECCurveMapLayer)
                        ((JALLETECCurveMapLayer)e.Layer).PopulateLayer(_ViewManager, this);
                }

                // Layer data can be "imported" but is just data...
                else
                {
                    // Turn em' loose!
                    try
                    {
                        // A missing distribution file surfaces as FileNotFoundException and is
                        // handled here as "not available" rather than as an error. Other
                        // exceptions reach the outer catch.
                        _ViewManager.ImportDistributionLayer(e.Layer);
                    }
                    // The downside...
                    catch (FileNotFoundException)
                    {
                        // The message names the layer by its RSLayerType value, not by the
                        // DisplayName used in the import prompt.
                        MessageBox.Show(this, string.Format("{0} is not available in the current distribution.", e.Layer.RSLayerType), "Layer not Available", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The unavailable layer is removed so the view does not keep a layer that
                        // can never hold data.
                        _ViewManager.CurrentView.RemoveMapLayer(e.Layer, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown before the layer is removed; if removal throws as well, that
                // exception leaves the handler.
                CommonUtils.DisplayException(ex, this);
                // The layer is dropped from the current view for any exception in the import path,
                // including errors raised while a plugin imports static data.
                _ViewManager.CurrentView.RemoveMapLayer(e.Layer, null);
            }
        }

        /// <summary>
        /// Copies the view's new active layer into the form's ActiveLayer property. Whatever that
        /// setter does runs inside the try, so a failure there is shown rather than raised into the
        /// view's event.
        /// </summary>
        void _CurrentView_ActiveLayerChanged(object sender, ActiveLayerChangedEventArgs<RSMapLayer> e)
        {
            try
            {
                ActiveLayer = e.ActiveLayer;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Keeps the drawing order of the underlying layers in step when a row is dragged in the
        /// layer grid. Only ItemMoved needs handling because of the grid's limits noted below.
        /// </summary>
        private void MapLayers_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                // This grid-view impl doesn't not support inner-list item movements
                // so we don't need to check any other list-changed-type
                // besides ItemMovedUp and ItemMovedDown...
                if (e.ListChangedType != ListChangedType.ItemMoved)
                    return;

                // By the time ItemMoved is raised, NewIndex already points at the moved entry in
                // MapLayers.
                var mapLayer = CurrentView.MapLayers[e.NewIndex];
                // The move is applied to the underlying layer as a relative step: from index 2 to
                // 5 gives Move(3), and from 5 to 2 gives Move(-3).
                var layer = mapLayer.DRAROVELLayer;

                // So that we can hush event(s) to the movement
                using (new HushHelper(MapLayer.UpdateHushSync))
                    layer.Move(e.NewIndex - e.OldIndex);

                // Update events are hushed while the layer moves, so this single explicit Update
                // refreshes the layer once the move is done.
                mapLayer.Update();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Shared Click handler for the zoom-to drop-down items, which are told apart by comparing
        /// the sender by reference. A sender that matches none of the three does nothing.
        /// </summary>
        private void _ExtentOptions_Click(object sender, EventArgs e)
        {
            try
            {
                // Each branch delegates to a form method; the previous-extent and jurisdiction
                // items have no other work here.
                if (_ZoomToLayerExtentMenuItem == sender)
                    ZoomToLayerExtents();
                else if (_ZoomToPreviousExtentMenuItem == sender)
                    GotoPreviousExtent();
                else if (_ZoomToJurisdictionMenuItem == sender)
                    ShowZoomToJurisdictionForm();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Sets up the viewer, toolbar state and localized texts before the form is first shown.
        /// Scalebar setup and the jurisdiction menu run only when a current view exists.
        /// </summary>
        private void MapViewerForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The viewer is set not to recenter on its own and to draw selections as outlines
                // only; scrollbars follow the user's saved setting.
                _Viewer.AutoCenter = false;
                _Viewer.SelectionOutlineOnly = true;
                // With the setting off the map has no scrollbars, so panning depends on the map
                // tools.
                _Viewer.ScrollBars = (Properties.Settings.Default.MapScrollbarsVisible) ? ScrollBars.Both : ScrollBars.None;

                // Toolbar buttons are toggled first, so they match the current mode before any
                // texts change.
                ToggleModeToolbarButtons();

                // The drop-down caption is the localized "Zoom To" text with a colon appended as a
                // char.
                _ExtentOptionsButton.Text = Translation.Localization.ZoomTo + ':';
                _ZoomToPreviousExtentMenuItem.Text = Translation.Localization.PreviousExtent;
                _ViewModuleMenuItem.Text = Translation.Localization.ViewModule + "...";
                _SelectClearToolStripMenuItem.Text = Translation.Localization.ClearSelection;
                _StickyModeToolStripMenuItem.Text = Translation.Localization.StickyMode;
                _LayerPropertiesMenuItem.Text = Translation.Localization.LayerProperties;

                // Map menu items
                _LabelsMenuItem.Text = Translation.Localization.Labels;
                // The label toggles act on visible layers only, as the localized item texts state.
                _LabelsOnMenuItem.Text = Translation.Localization.ToggleLabelsOnForVisibleLayers;
                _LabelsOffMenuItem.Text = Translation.Localization.ToggleLabelsOffForVisibleLayers;
                _MapZoomMenuItem.Text = Translation.Localization.Zoom;
                _MapMenuZoomOutMenuItem.Text = Translation.Localization.ZoomOut;
                _MapMenuZoomPreviousExtentMenuItem.Text = Translation.Localization.ZoomToPreviousExtent;
                _MapMenuZoomFullExtentMenuItem.Text = Translation.Localization.ZoomToFullExtent;
                _MapMenuZoomSelectionMenuItem.Text = Translation.Localization.ZoomToSelection;
                _MapMenuZoomJurisdictionMenuItem.Text = Translation.Localization.ZoomToJurisdiction;
                _AddFeatureMenuItem.Text = Translation.Localization.AddFeature;
                _PrintMapMenuItem.Text = Translation.Localization.PrintMap + "...";

                // Bottom-bar 
                _ActiveLayerLabel.ToolTipText = Translation.Localization.ActiveLayerLabelTooltip;
                _MapCoordinatesLabel.ToolTipText = Translation.Localization.MapCoordinatesLabelTooltip;

                // side bar buttons
                _SelectDropDownButton.ToolTipText = Translation.Localization.SelectFeatures;
                _PanButton.ToolTipText = Translation.Localization.Pan;
                _MeasureButton.ToolTipText = Translation.Localization.MeasureTool;
                _ZoomOutButton.ToolTipText = Translation.Localization.ZoomOut;
                _ZoomToFullExtentButton.ToolTipText = Translation.Localization.ZoomToFullExtent;
                _ZoomToSelectionButton.ToolTipText = Translation.Localization.ZoomToSelection;
                _ClearSelectionButton.ToolTipText = Translation.Localization.ClearSelection;
                _PrintMapButton.ToolTipText = Translation.Localization.PrintMap;
                _InformationButton.ToolTipText = Translation.Localization.ShowInformationWindow;
                _FindButton.ToolTipText = Translation.Localization.FindShapes;
                _NetworkDropDownButton.ToolTipText = Translation.Localization.NetworkBuilderOptions;
                _MinimapButton.ToolTipText = Translation.Localization.ShowMinimap;
                _ViewModuleButton.ToolTipText = Translation.Localization.ViewModule;
                _LegendButton.ToolTipText = Translation.Localization.ShowLegend;
                _RMaintDropDownButton.ToolTipText = Translation.Localization.RoutineMaintenanceOptions;
                _ProjectDropDownButton.ToolTipText = Translation.Localization.ProjectOptions;

                // Localize coord format check-marks
                _DecimalToolStripMenuItem.Checked = _CoordinateLabelFormat == CoordinateFormat.Decimal;
                // The check marks come from _CoordinateLabelFormat; a value other than Decimal or
                // Degrees leaves both unchecked.
                _DegreesToolStripMenuItem.Checked = _CoordinateLabelFormat == CoordinateFormat.Degrees;

                // Building the jurisdiction items and resolving scalebar units both need a current
                // view and viewer coordinate system.
                if (_CurrentView != null)
                {
                    LoadZoomToJurisdictionMenuItems();

                    // defaults to visible
                    _ScaleBar.Visible = Properties.Settings.Default.ScalebarVisible;
                    // An empty stored units string means no choice has been saved yet, so a
                    // default is taken from the viewer's coordinate system.
                    string unitsWKT = Properties.Settings.Default.ScalebarUnits;

                    // What is the default Proj/Coordinate?
                    // We want the Scalebar default to reflect it...
                    if (string.IsNullOrEmpty(unitsWKT))
                    {
                        // normally a projection is 'projected'
                        var pjcrs = _Viewer.CS as DRAROVEL_CSProjectedCoordinateSystem;
                        // A projected system is tried first and a geographic one second. If the
                        // system is neither, unitsWKT stays as read and that value is written back
                        // and passed to ByWKT.
                        if (pjcrs != null)
                            unitsWKT = pjcrs.Units.WKT;
                        else
                        {
                            // but could also be geographic
                            var gcs = _Viewer.CS as DRAROVEL_CSGeographicCoordinateSystem;
                            // For a geographic system the units come from its geographic units
                            // WKT.
                            if (gcs != null)
                                unitsWKT = gcs.Units.WKT;
                        }

                        // write it out...
                        using (new HushHelper(_ScaleBar))
                            Properties.Settings.Default.ScalebarUnits = unitsWKT;
                    }

                    // The resolved WKT is turned into a units object and applied to the scalebar;
                    // the same lookup is used when units are picked from the scalebar menu.
                    _ScaleBar.Units = DRAROVEL_Utils.CSUnitsList.ByWKT(unitsWKT);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// First-show setup runs in a fixed order: lock the viewer, set the extent, run startup
        /// tasks, check for unloaded layers, unlock, subscribe to settings changes, refresh.
        /// </summary>
        private void MapViewerForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // The viewer stays locked while the extent is set and startup tasks run, and is
                // unlocked only after the unloaded-layer check.
                _Viewer.Lock();

                if (_CurrentView != null)
                {
                    // Only a view without a default extent in an AllWI jurisdiction framework
                    // starts at full extent; every other case assigns the view's DefaultExtent.
                    if (_CurrentView.IsDefaultExtentNull && _ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.AllWI)
                        _Viewer.FullExtent();
                    else
                        _Viewer.VisibleExtent = _CurrentView.DefaultExtent;
                }

                // Startup tasks may include a migration; when ViewManager reports that it failed,
                // the method returns before checking for unloaded layers.
                _ViewManager.RunStartupTasks();

                if (ViewManager.MigrationFailed)
                    return;

                CheckForUnloadedLayers();

                _Viewer.Unlock();

                // The settings subscription is made only after startup and unlocking, so changes
                // made before this point never reach Settings_PropertyChanged.
                Properties.Settings.Default.PropertyChanged += new PropertyChangedEventHandler(Settings_PropertyChanged);

                _Viewer.Refresh();
            }
            catch (Exception ex)
            {
                // Unlike the other handlers here, a failure during first show closes the form once
                // the error has been shown.
                CommonUtils.DisplayException(ex, this);
                Close();
            }
        }

        /// <summary>
        /// Raises SelectionInfoFormRequest through OnEventHandlerEvent; this form does not open the
        /// information window itself.
        /// </summary>
        private void _InformationButton_Click(object sender, EventArgs e)
        {
            try
            {
                OnEventHandlerEvent(SelectionInfoFormRequest);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Opens the module view on double-click, but through a named delayed event, so the request
        /// can be held back when double-click is being used for panning.
        /// </summary>
        private void _Viewer_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Since double-click is also used to done map pan's on double-clicked spot,
                // we need to use the delayed event handler to ignore a double-clock when a
                // panning from the four-directional buttons is required...
                string evN = "_Viewer_DoubleClick";

                // When this call returns true the double-click is dropped and nothing is
                // scheduled.
                if (DelayedEventHandler.DelayedEvent(this, evN, true))
                    return;

                // Schedules ViewModuleRequest under the same name to run after 250 ms, posted
                // through the current SynchronizationContext, which is the UI thread's context
                // inside a WinForms event.
                DelayedEventHandler.DelayedEvent(this, evN, SynchronizationContext.Current, 250,
                    () => OnEventHandlerEvent(ViewModuleRequest), true);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Zooms to the extent stored in the clicked jurisdiction item's Tag. A sender that is not
        /// a menu item, or a Tag that is not a boxed Extent, makes the handler return without
        /// zooming.
        /// </summary>
        private void JurisdictionZoom_Click(object sender, EventArgs e)
        {
            try
            {
                var zoomToItem = sender as ToolStripMenuItem;
                if (zoomToItem == null) return;

                // "as Extent?" yields null for any Tag that is not an Extent, so a missing or
                // foreign Tag is ignored rather than throwing.
                var jExtent = zoomToItem.Tag as Extent?;
                if (jExtent == null) return;

                // Assigning VisibleExtent is what moves the map.
                CurrentView.Viewer.VisibleExtent = jExtent.Value;
            }
            catch (Exception ex)
            {
                // The app-wide wait cursor is cleared before the error dialog appears, so the
                // dialog is not shown under a busy cursor.
                Application.UseWaitCursor = false;
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                // The app-wide and viewer wait cursors are reset on every exit path, including the
                // early returns above.
                Application.UseWaitCursor = false;
                // This reads _CurrentView, while the zoom above goes through CurrentView.
                _CurrentView.Viewer.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Raises LegendRequest for the legend window.
        /// </summary>
        private void _LegendButton_Click(object sender, EventArgs e)
        {
            try
            {
                OnEventHandlerEvent(LegendRequest);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _MapCoordinatesLabel_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Opens a context menu at the screen cursor position: the left button shows the link menu
        /// and the right button shows the coordinate-format menu.
        /// </summary>
        private void _MapCoordinatesLabel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Cursor.Position is in screen coordinates, which is what this Show overload
                // takes.
                _MapCoordinatesLinkContextMenuStrip.Show(Cursor.Position.X, Cursor.Position.Y);
            }
            if (e.Button == MouseButtons.Right)
            {
                _MapCoordinatesFormatContextMenuStrip.Show(Cursor.Position.X, Cursor.Position.Y);
            }
        }

        private void _GoogleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the constructor is called here, with the Google provider.
                var map = new GoogleBingMapViewerForm(GoogleBingMapViewerForm.MapProvider.Google);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _BingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as the Google item, but constructs the form with the Bing provider.
                var map = new GoogleBingMapViewerForm(GoogleBingMapViewerForm.MapProvider.Bing);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Switches the coordinate label to decimal. Picking the format already in use returns at
        /// once, so nothing is saved or redrawn.
        /// </summary>
        private void _DecimalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_CoordinateLabelFormat == CoordinateFormat.Decimal) return;
            // The field is set before it is stored, so the saved setting is the enum's int value
            // of the new format.
            _CoordinateLabelFormat = CoordinateFormat.Decimal;

            // Store this ...
            Properties.Settings.Default.CoordinateFormat = (int)_CoordinateLabelFormat;

            // The status panel is redrawn from the last coordinate held by the view manager, so
            // the new format shows at once without moving the mouse.
            var point = new VELVATECPoint(_ViewManager.Coordinate.X, _ViewManager.Coordinate.Y);
            SetStatusPanel(point);

            // The two items work as a radio pair: exactly one is checked after a change.
            _DecimalToolStripMenuItem.Checked = true;
            _DegreesToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Mirrors the decimal handler for the degrees format: a no-op if already selected,
        /// otherwise store, redraw and swap check marks.
        /// </summary>
        private void _DegreesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_CoordinateLabelFormat == CoordinateFormat.Degrees) return;
            _CoordinateLabelFormat = CoordinateFormat.Degrees;

            // Store this ...
            Properties.Settings.Default.CoordinateFormat = (int)_CoordinateLabelFormat;

            // Redraws the last known coordinate in degrees right away.
            var point = new VELVATECPoint(_ViewManager.Coordinate.X, _ViewManager.Coordinate.Y);
            SetStatusPanel(point);

            _DecimalToolStripMenuItem.Checked = false;
            _DegreesToolStripMenuItem.Checked = true;
        }

        /// <summary>
        /// Raises MiniMapRequest for the minimap window.
        /// </summary>
        private void _MinimapButton_Click(object sender, EventArgs e)
        {
            try
            {
                OnEventHandlerEvent(MiniMapRequest);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Opens multi-edit for the active layer's module after three checks in order: at least two
        /// selected features, read-write rights on that module, and a plugin for it.
        /// </summary>
        private void _MultiEditMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Count() enumerates SelectedUIDs; zero or one selected feature stops here with a
                // message.
                if (_ActiveLayer.SelectedUIDs.Count() <= 1)
                {
                    MessageBox.Show(this, "You must have 2 or more features selected to do multi-edit.", "Multi-edit", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The module is derived from the active layer's type; both the rights check and
                // the plugin lookup use it.
                RoadsoftModuleType rmt = SharedUtils.GetModuleForLayer(_ViewManager.CurrentView.ActiveLayer.RSLayerType);
                // Any permission other than ReadWrite, including read-only, blocks multi-edit.
                if (CoreUtils.GlobalUserInfo[rmt] != ModulePermissions.ReadWrite)
                {
                    MessageBox.Show(this, "You do not have sufficient rights to multi-edit.", "Insufficient Module Rights", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The plugin registry shows the multi-edit form; this handler only picks the
                // module.
                if (Utils.Plugins.PluginExistsForModule(rmt))
                    Utils.Plugins.ShowMultiEdit(rmt);
                else
                {
                    string moduleName = rmt.Description;
                    // The {1} newline is repeated to leave a blank line before the support contact
                    // text.
                    string msg = string.Format("You do not have a plugin installed for the '{0}'{1}{1}If you believe this to be in error, please contact technical support at {2}", moduleName, Environment.NewLine, Utils.TechSupportInfo);
                    MessageBox.Show(this, msg, "Module Plugin Not Found:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Opens the data interface of the active layer's module. Without a plugin for that module
        /// the click does nothing and shows no message.
        /// </summary>
        private void _OpenDataInterfaceMenu_Click(object sender, EventArgs e)
        {
            try
            {
                RoadsoftModuleType rmt = SharedUtils.GetModuleForLayer(_ViewManager.CurrentView.ActiveLayer.RSLayerType);
                if (Utils.Plugins.PluginExistsForModule(rmt))
                    Utils.Plugins.ShowDataInterface(rmt);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Opens the map annotation window for the active layer, and only when that layer is the
        /// Map Annotation layer.
        /// </summary>
        private void _OpenMapAnnotations_Click(object sender, EventArgs e)
        {
            try
            {
                // The module is looked up before the layer type is checked; it is used only when a
                // new annotation form is built.
                RoadsoftModuleType rmt = SharedUtils.GetModuleForLayer(_ViewManager.CurrentView.ActiveLayer.RSLayerType);

                if (_ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.MapAnnotation)
                {
                    // This message box has no owner argument, unlike most of the others in this
                    // file.
                    MessageBox.Show("To show Map Annotations, your Active Layer must be the Map Annotation Layer.", "Unable to show Map Annotations", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The annotation module manager is created once and kept, so a reopened annotation
                // form reuses it.
                if (_MapAnnotationModuleManager == null)
                    _MapAnnotationModuleManager = new MapAnnotationModuleManager();

                // Only one annotation form exists at a time: the first click creates and shows it
                // owned by this form, and later clicks show the existing one.
                if (_MapAnnotationForm == null)
                {
                    _MapAnnotationForm = new MapAnnotationForm(_ViewManager.CurrentView.ActiveLayer, _ViewManager.Viewer, _MapAnnotationModuleManager, _ViewManager, rmt);
                    // Clearing the field on close makes the next click create a new form instead
                    // of showing a disposed one.
                    _MapAnnotationForm.FormClosed += (o, ea) => { _MapAnnotationForm = null; };
                    _MapAnnotationForm.Show(this);
                }
                else

                    _MapAnnotationForm.Show();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Delegates to PrintMap.
        /// </summary>
        private void _PrintMapButton_Click(object sender, EventArgs e)
        {
            try
            {
                PrintMap();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Mirrors the linear-mark layer's select-by attribute into the select drop-down caption
        /// using the enum's description. A sender of another type fails the cast and is shown as an
        /// error.
        /// </summary>
        private void LinearMarkMapLayer_SelectByAttributeChanged(object sender, EventArgs e)
        {
            try
            {
                var lm = (LinearMarkMapLayer)sender;
                _SelectDropDownButton.Text = lm.SelectByAttribute.GetEnumDescription();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Same as the linear-mark handler, for road layers.
        /// </summary>
        private void RoadMapLayer_SelectByAttributeChanged(object sender, EventArgs e)
        {
            try
            {
                var lm = (RoadMapLayer)sender;
                _SelectDropDownButton.Text = lm.SelectByAttribute.GetEnumDescription();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Before the scalebar menu opens, each units item is checked when its Text equals the
        /// stored units WKT, so exactly the stored units show a check mark.
        /// </summary>
        private void _ScalebarContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                foreach (var cm in _ScalebarContextMenuStrip.Items)
                {
                    // The hide item and the separator are skipped; every other entry is cast to
                    // ToolStripMenuItem, so any other item type would throw here.
                    if (cm == _ScalebarMenuHideScalebar || cm == _ScalebarSeparator) continue;
                    var tsmi = (ToolStripMenuItem)cm;
                    tsmi.Checked = tsmi.Text == Properties.Settings.Default.ScalebarUnits;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Hides the scalebar, saves it as hidden, and tells the user where to turn it back on.
        /// </summary>
        private void _ScalebarMenuHideScalebar_Click(object sender, EventArgs e)
        {
            try
            {
                // remove from view ...
                _ScaleBar.Visible = false;

                // update Settings and 
                // hush updates to avoid unnecessary triggering...
                using (new HushHelper(_ScaleBar))
                    Properties.Settings.Default.ScalebarVisible = false;

                // The message points to the settings menu because this context menu cannot be
                // reached while the scalebar is hidden.
                MessageBox.Show(this, "To get the scalebar back, use the Settings -> Map Scalebar Visible menu.", "Hide Scalebar", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// A units item's Text is itself the units WKT. That is why the same text is used for the
        /// lookup, saved to settings, and compared by the Opening handler.
        /// </summary>
        private void _ScaleBarMenuUnits_Clicked(object sender, EventArgs e)
        {
            try
            {
                string unitsWKT = ((ToolStripMenuItem)sender).Text;
                // The units are applied to the scalebar first; the setting is then written under a
                // HushHelper.
                _ScaleBar.Units = DRAROVEL_Utils.CSUnitsList.ByWKT(unitsWKT);

                // hush updates to avoid unnecessary triggering...
                using (new HushHelper(_ScaleBar))
                    Properties.Settings.Default.ScalebarUnits = unitsWKT;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Shared handler for the selection-mode items: each item's Tag holds its MapMode, which
        /// becomes the view manager's mode and is also kept on the drop-down's Tag.
        /// </summary>
        private void SelectionMode_MenuItems_Click(object sender, EventArgs e)
        {
            try
            {
                var tsi = (ToolStripItem)sender;
                // The cast assumes every item wired to this handler carries a MapMode in Tag; any
                // other Tag throws and is shown.
                ViewManager.MapMode = (MapMode)tsi.Tag;
                _SelectDropDownButton.Tag = ViewManager.MapMode;

                // For road layers, the clicked item itself is the key into _RoadSelectByLookup,
                // which gives the attribute to select by.
                if (ActiveLayer is RoadMapLayer)
                {
                    var rml = (RoadMapLayer)ActiveLayer;
                    rml.SelectByAttribute = _RoadSelectByLookup[tsi];
                }

                // For linear-mark layers the same item is looked up in _LMarkSelectByLookup. Other
                // layer types only get the map mode change.
                if (ActiveLayer is LinearMarkMapLayer)
                {
                    var lml = (LinearMarkMapLayer)ActiveLayer;
                    lml.SelectByAttribute = _LMarkSelectByLookup[tsi];
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion
    }
}
