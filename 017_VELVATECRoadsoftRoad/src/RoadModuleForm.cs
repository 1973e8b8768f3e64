/*
 * Shows and edits one road segment at a time in two side-by-side property grids: inventory,
 * traffic, MIRE and framework fields on the left, and surface, IBR, URCI and PASER
 * rating/treatment history on the right. The segment always comes from the shared RoadDataManager.
 * Its selection and data-change events drive the rebuilding of both grids and the bold red
 * unsaved-changes styling of the Save and Undo buttons. Grid rows carry negative PropertyIDs
 * values, so button and hyperlink clicks from either grid go through one switch to the matching
 * edit routine. Edits that touch rating history rebuild BRATETOR, reload the segment from storage
 * and notify the road map layer, in that order. Printing packs the segment into a five-table
 * DataSet and hands it to PrintSegmentRequested subscribers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.ComponentModel;

using VisualHint.SmartPropertyGrid;
using WeifenLuo.WinFormsUI.Docking;

using DALRINOR.WinForms.Controls;
using C1.Win.C1FlexGrid;
using C1.Framework;
using C1.Win.C1Command;

using DALRINOR.Entity.Storage;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Excel;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Tatuk;
using DALRINOR.MapComponent.TatukClasses;

using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using static VELVATEC.Roadsoft.Road.OM.DAL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using RSEx = VELVATEC.Roadsoft.Road.OM.RoadOMException;
using VELVATEC.Roadsoft.Road.Properties;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Dockable document form tied to one RoadDataManager for its whole life. Every read and write
    /// below goes through _RoadDataManager.CurrentSegment, so a populate method always shows
    /// whichever segment the manager holds at the moment it runs.
    /// </summary>
    public class RoadModuleForm : RSLDCBaseDockableForm
    {
        #region Constants and Fields

        // ReSharper disable ConvertToNullCoalescingCompoundAssignment
        // ReSharper disable ConditionIsAlwaysTrueOrFalse
        // ReSharper disable IsExpressionAlwaysTrue

        private RoadDataManager _RoadDataManager;
        /// <summary>
        /// Owning dock form. Its RefreshForms event rebuilds both grids, and Dispose removes that
        /// handler again.
        /// </summary>
        private RoadModuleDockParentForm _Parent;
        /// <summary>
        /// Supplies multi-edit and the map layer type that a new reminder is filed under.
        /// </summary>
        private RoadModuleManager _RoadModuleManager;
        /// <summary>
        /// Mirror of the Save/Undo styling, read through NeedsSaveIndicator. Only
        /// ToggleUnsavedChangesIndication writes it, and it stays unchanged while the Save button
        /// key is hushed.
        /// </summary>
        private bool _HasUnsavedChanges;
        /// <summary>
        /// Container owning the context menus and the tooltip; Dispose disposes it.
        /// </summary>
        private IContainer components;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Wires the form to the manager and the parent form. Segment selection, segment data
        /// changes, and the current segment's custom-field definition and dirty-state events all
        /// lead to a rebuild or to the unsaved-changes styling. The grids are not filled here;
        /// Form_Shown does that once the form appears.
        /// </summary>
        public RoadModuleForm(RoadModuleDockParentForm parent, RoadDataManager dataManager, RoadModuleManager roadModuleManager)
        {
            // Must run first, because the image and grid settings below use the controls created
            // here.
            InitializeComponent();

            _AddHistoryMenuItem.Image = Shared.Properties.Resources.add;
            _EditHistoryMenuItem.Image = Resources.EditTableHS;
            _DeleteHistoryMenuItem.Image = Resources.delete;
            _SaveButton.Image = Resources.page_save;
            _UndoButton.Image = Resources.Edit_UndoHS;
            _PrintButton.Image = Shared.Properties.Resources.printer;
            _MultiEditButton.Image = Resources.table_multiple;
            _CurveButton.Image = Resources.chart_curve;
            _CurrentPRToolStripMenuItem.Image = Shared.Properties.Resources.segment16;
            _AllSegmentsToolStripMenuItem.Image = Resources.road;

            // The custom-field subscriptions made below attach to the segment that is current at
            // construction. _RoadDataManager_SegmentSelectionChanged moves its own custom-field
            // handlers to each newly selected segment.
            _RoadModuleManager = roadModuleManager;
            _RoadDataManager = dataManager;
            _RoadDataManager.CurrentSegmentChanged += _RoadDataManager_SegmentSelectionChanged;
            _RoadDataManager.SegmentDataChanged += _RoadDataManager_SegmentDataChanged;
            _RoadDataManager.CurrentSegment.CustomFields.CustomFieldsDefinitionChanged += _RoadDataManager_CustomFieldsDefinitionChanged;
            _RoadDataManager.CurrentSegment.CustomFields.CustomData.DirtyStateChanged += _RoadDataManager_SegmentDataChanged;

            _Parent = parent;
            _Parent.RefreshForms += Parent_RefreshForms;

            // Both grids show a comment pane. The description text passed with each AppendProperty
            // call appears there for the selected row.
            _InventoryPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SurfacePropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            // Without Road EditForm permission the editing controls are disabled up front. The
            // false argument suppresses the permission-denied message box. Print, Curve and Add
            // Reminder stay enabled either way.
            if (!GetWritePermissions(false)) // update editor to display "read only" if user doesn't have write permissions
            {
                _MultiEditButton.Enabled = false;
                _UndoButton.Enabled = false;
                _SaveButton.Enabled = false;
                _InventoryPropertyGrid.Enabled = false;
                _SurfacePropertyGrid.Enabled = false;
                _SurfaceContextMenu.Enabled = false;
            }
        }

        /// <summary>
        /// Detaches from the parent's RefreshForms and from the manager's CurrentSegmentChanged, so
        /// those publishers stop calling into this form once it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Parent.RefreshForms -= Parent_RefreshForms;

                if (components != null)
                {
                    components.Dispose();
                }

                if (_RoadDataManager != null)
                {
                    // A failure while unhooking is written to trace output and otherwise ignored,
                    // so it cannot keep base.Dispose from running.
                    try
                    {
                        _RoadDataManager.CurrentSegmentChanged -= _RoadDataManager_SegmentSelectionChanged;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(string.Format("Swallowed exception ({0}) unhooking _RoadDataManager.SelectionChanged: {1}", ex.GetType().Name, ex), typeof(RoadModuleForm).Name);
                        // swallow
                    }
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Context-menu Add item. It shares AddRatingTreatment with the Add hyperlink in the
        /// surface grid, and any exception is shown in a dialog owned by this form.
        /// </summary>
        private void _AddHistoryMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddRatingTreatment();
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Both multi-edit menu items make the same MultiEdit call with no argument, so which
        /// segments are covered is decided inside RoadModuleManager.
        /// </summary>
        private void _AllSegmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                _RoadModuleManager.MultiEdit();
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Same call as the All Segments item.
        /// </summary>
        private void _CurrentPRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                _RoadModuleManager.MultiEdit();
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Unsaved edits are settled first by reusing the selection-change handler with the current
        /// segment passed as the previous one. The user picks save or discard, the custom-field
        /// handlers are removed from and added back to the same segment, and both grids are
        /// rebuilt.
        /// </summary>
        private void _CurveButton_Click(object sender, EventArgs e)
        {
            if (_RoadDataManager.CurrentSegment.DataChanged)
            {
                _RoadDataManager_SegmentSelectionChanged(_RoadDataManager.CurrentSegment);
            }
            // Only when DeteriorationCurve returns true is the segment reloaded, with the Curve
            // button key hushed during the load. The styling is then cleared and the surface grid
            // rebuilt.
            if (VELVATEC.Roadsoft.Road.Curve.CurveDisplayForm.DeteriorationCurve(_RoadDataManager.ViewManager, _RoadDataManager.CurrentSegment))
            {
                using (new HushHelper(_CurveButton)) _RoadDataManager.CurrentSegment.Load();

                ToggleUnsavedChangesIndication(false);
                PopulateSurfaceData();

                var pLayer = _RoadDataManager.RoadMapLayer;
                // Tells the road map layer to refresh this segment by UID while the
                // IgnoreSelectionChanged key is hushed. The same call ends Save and the
                // rating-history edit paths.
                using (new HushHelper("IgnoreSelectionChanged")) pLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.ByRSID, _RoadDataManager.CurrentSegment.UID);
            }
        }

        /// <summary>
        /// The selection handler and the Undo button attach this to the current segment's custom
        /// data. Every dirty-state change turns the unsaved styling on, because the event arguments
        /// are never read.
        /// </summary>
        public void CustomFields_IsDirtyChanged(object sender, EventArgs e)
        {
            try
            {
                ToggleUnsavedChangesIndication(true);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Acts only when the selected surface row is tagged with a History. Rows tagged with an
        /// IBR or a URCISample, and untagged rows, give null from the as-cast, so nothing happens.
        /// </summary>
        private void _DeleteHistoryMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var history = _SurfacePropertyGrid.SelectedPropertyEnumerator.Property.Tag as History;
                if (history == null) return;
                DeleteHistory(history);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Uses the same selection rule as delete. EditHistory edits a clone, so a cancelled dialog
        /// leaves the row unchanged.
        /// </summary>
        private void _EditHistoryMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var history = _SurfacePropertyGrid.SelectedPropertyEnumerator.Property.Tag as History;
                if (history == null) return;
                EditHistory(history);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// The first fill of both grids happens when the form is shown, not in the constructor.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            try
            {
                PopulateInventoryData();
                PopulateSurfaceData();
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// The check reads the active layer of the current map view, not the road layer by name.
        /// When there is a selection, the menu opens at the mouse pointer so the user can pick
        /// Current PR or All Segments.
        /// </summary>
        private void _MultiEditButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_RoadDataManager.ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
                {
                    MessageBox.Show(this, "You must select at least one segment for multi-edit.", "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    _MultiEditContextMenuStrip.Show(Cursor.Position);
                }
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Not wrapped in a try block, so an exception while populating reaches the code that
        /// raised RefreshForms.
        /// </summary>
        private void Parent_RefreshForms(object sender, EventArgs e)
        {
            PopulateInventoryData();
            PopulateSurfaceData();
        }

        /// <summary>
        /// Adds the tables in a fixed order: segment, ADT, scheduled maintenance, surface history,
        /// other ratings. It then raises PrintSegmentRequested. The DataSet is disposed as soon as
        /// the event returns, so subscribers must finish with it during the call.
        /// </summary>
        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (var dataSet = new DataSet())
                {
                    dataSet.Tables.Add(PopulateDataTableForReport());
                    dataSet.Tables.Add(PopulateADTDataTableForReport());
                    dataSet.Tables.Add(PopulateScheduledMaintenanceDataTableForReport());
                    dataSet.Tables.Add(PopulateSurfaceHistoryDataTableForReport());
                    dataSet.Tables.Add(PopulateOtherRatingsDataTableForReport());
                    OnPrintSegmentRequested(dataSet);
                }
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Row ids that route grid clicks. All members are negative, while plain rows are appended
        /// with id 0, so a plain row's id matches no case in the click switches. A new clickable
        /// row needs a new member here and a case in the matching switch.
        /// </summary>
        private enum PropertyIDs
        {
            ChangeSegmentName = -1,
            ChangeSurfaceType = -2,
            EditHistory = -3,
            AddRatingTreatment = -4,
            EditLookupRestriction = -5,
            NFC = -6,
            EditURCI = -7,
            OpenURCIChart = -8,
            AddEditLegalSystem = -9,
            EditIBR = -10,
            AddIBR = -11,
            EditPriorityWeights = -12,
            EditPriorityScore = -13
        }

        /// <summary>
        /// Shared by both grids for hyperlink rows. The user's Road module permissions are read
        /// once and passed to any lookup editor opened from here.
        /// </summary>
        private void _PropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                var propertyID = (PropertyIDs)e.PropertyEnum.Property.Id;
                var modulePermissions = CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road];
                switch (propertyID)
                {
                    case PropertyIDs.AddRatingTreatment:
                        AddRatingTreatment();
                        break;
                    case PropertyIDs.EditLookupRestriction:
                        // After the Restriction lookup table is edited, the shared
                        // EnhancedLookupListBoxEditor.ItemsUpdated flag is set to true.
                        EnhancedLookupTableEditForm.EditLookup(Lookups.Instance.ModuleType, Lookups.RestrictionTypeLookup, modulePermissions);
                        EnhancedLookupListBoxEditor.ItemsUpdated = true;
                        break;
                    case PropertyIDs.OpenURCIChart:
                        // The chart gets the current segment's URCI samples and history list and
                        // is shown modally without an owner.
                        var u = new URCIChartForm(_RoadDataManager.ViewManager, _RoadDataManager.CurrentSegment, _RoadDataManager.CurrentSegment.URCISampleList, _RoadDataManager.CurrentSegment.HistoryList);
                        u.ShowDialog();
                        break;
                    case PropertyIDs.AddEditLegalSystem:
                        // Legal system lookups are editable only outside Renteno, matching the
                        // read-only Legal System property in PopulateInventoryData.
                        if (!CoreDBUtils.CurrentFWVersionInfo.IsRenteno)
                        {
                            EnhancedLookupTableEditForm.EditLookup(Lookups.Instance.ModuleType, Lookups.LegalSystemLookup, modulePermissions);
                            EnhancedLookupListBoxEditor.ItemsUpdated = true;
                        }
                        break;
                    case PropertyIDs.AddIBR:
                        // The new IBR is built for the current segment's ID and joins the list
                        // only if the dialog returns OK.
                        var newIBR = new IBR(_RoadDataManager.CurrentSegment.ID);
                        using (var f = new IBREditForm(newIBR, _RoadDataManager))
                        {
                            if (f.ShowDialog(this) != DialogResult.OK) return;

                            // Sorting ascending and then inserting each item at index 0 reverses
                            // the order: sorted [A, B, C] ends as [C, B, A]. So the last item in
                            // IBR sort order lands at IBRList[0], the entry AddRatingTreatment
                            // compares dates against.
                            var ibrs = _RoadDataManager.CurrentSegment.IBRList.ToList();
                            ibrs.Add(newIBR);
                            ibrs.Sort();
                            _RoadDataManager.CurrentSegment.IBRList.Clear();
                            foreach (var i in ibrs)
                            {
                                _RoadDataManager.CurrentSegment.IBRList.Insert(0, i);
                            }
                            PopulateSurfaceData();
                        }
                        break;
                    // The weights dialog's result is ignored, so the score is recalculated and the
                    // inventory grid rebuilt after every close. Errors here are shown by this
                    // inner handler, and the switch then ends normally.
                    case PropertyIDs.EditPriorityWeights:
                        try
                        {
                            using (var f = new EditPriorityWeightsForm())
                            {
                                f.ShowDialog(this);
                            }
                            // Calculate and display
                            UpdatePriorityScore();
                            PopulateInventoryData();
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex, this);
                        }
                        break;
                }
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }
        
        /// <summary>
        /// Shared by both grids for rows with a button feel. The row's id picks the action. For
        /// history, URCI and IBR rows, the row's Tag carries the record.
        /// </summary>
        private void _PropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                switch ((PropertyIDs)e.PropertyEnum.Property.Id)
                {
                    case PropertyIDs.ChangeSegmentName:
                        ChangeSegmentName();
                        break;
                    case PropertyIDs.ChangeSurfaceType:
                        ChangeSurfaceType();
                        break;
                    case PropertyIDs.EditHistory:
                        // EditHistory needs a non-null History. PopulateSurfaceData gives every
                        // row with this id its History record as Tag.
                        EditHistory(e.PropertyEnum.Property.Tag as History);
                        break;
                    case PropertyIDs.EditPriorityScore:
                        EditPriorityScore();
                        break;
                    case PropertyIDs.EditURCI:
                        // The Tag is cast directly, so a row with this id must carry a URCISample.
                        // The SQL first deletes any MapSelection row for this sample in the user's
                        // session on the URCISample layer, then inserts one, so the sample ends up
                        // selected exactly once.
                        var urciSample = (URCISample)e.PropertyEnum.Property.Tag;
                        var dbString = @"DELETE sel FROM dbo.MapSelection sel INNER JOIN RSUser.TTK_URCI_FEA shp ON sel.UID=shp.UID
                                 WHERE sel.UserSessionID=@SessionID AND sel.LayerID=dbo.MapLayerID('URCISample') AND shp.ID=@ID
                                 ;INSERT INTO dbo.MapSelection (UserSessionID, LayerID, UID)
                                 SELECT @SessionID, dbo.MapLayerID('URCISample'), UID
                                 FROM RSUser.TTK_URCI_FEA WHERE ID=@ID ";
                        DALUtils.Inline.ExecuteNonQuery(OMDAL.ConnectionProvider, dbString, "@SessionID", CoreUtils.GlobalUserInfo.SessionID, "@ID", urciSample.ID);
                        // The shape is then selected and zoomed to on the URCISample map layer,
                        // and the view's selection is synced from the legacy selection table.
                        // After that, the URCI sample module is requested with the sample's ID and
                        // PR number.
                        _RoadDataManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.URCISample].SelectShape(urciSample.UID, true);
                        _RoadDataManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.URCISample].ZoomToSelection(300);
                        _RoadDataManager.ViewManager.UpdateSelectionFromLegacySyncTable(RoadsoftLayerType.URCISample);
                        var moduleInfo = new ModuleInfo(urciSample.ID, urciSample.PR.PRNo);
                        _RoadDataManager.ViewManager.RequestModule(this, RoadsoftModuleType.URCISample, moduleInfo);
                        break;
                    case PropertyIDs.EditIBR:
                        // Edits go to a clone, so the original IBR in IBRList changes only after
                        // OK. If the dialog sets the clone's ID to IBR.DELETED_RATING, the
                        // original is removed from the list instead.
                        var i = e.PropertyEnum.Property.Tag as IBR;
                        if (null == i) return;
                        var iCopy = i.Clone();
                        using (var f = new IBREditForm(iCopy, _RoadDataManager))
                        {
                            if (f.ShowDialog(this) != DialogResult.OK) return;

                            if (iCopy.ID == IBR.DELETED_RATING)
                            {
                                _RoadDataManager.CurrentSegment.IBRList.Remove(i);
                                PopulateSurfaceData();
                            }
                            else
                            {
                                // Only these six fields are copied back to the original. The
                                // clone's other fields, such as its ID, are not.
                                i.Date = iCopy.Date;
                                i.WidthRating = iCopy.WidthRating;
                                i.DrainageRating = iCopy.DrainageRating;
                                i.StructureRating = iCopy.StructureRating;
                                i.EditedBy = iCopy.EditedBy;
                                i.Memo = iCopy.Memo;
                                PopulateSurfaceData();
                            }
                        }
                        break;
                }
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Every in-place button on either grid is labelled Edit, including the Segment Name,
        /// Surface SubType, Priority Score and history buttons.
        /// </summary>
        private void _PropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            if (e.InPlaceCtrl is PropInPlaceButton)
            {
                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
            }
        }

        /// <summary>
        /// The constructor attaches this to SegmentDataChanged and to the custom data's
        /// DirtyStateChanged. Either event turns the unsaved styling on.
        /// </summary>
        private void _RoadDataManager_SegmentDataChanged(object sender, EventArgs e)
        {
            try
            {
                ToggleUnsavedChangesIndication(true);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Receives the segment that was current before the change and treats CurrentSegment as the
        /// newly selected one. If the previous segment has unsaved data, the user's Yes saves it
        /// and No discards it. There is no cancel, so the switch always goes ahead.
        /// </summary>
        private void _RoadDataManager_SegmentSelectionChanged(Segment previousSegment)
        {
            try
            {
                if (previousSegment != null && previousSegment.DataChanged)
                {
                    if (MessageBox.Show(this, "Save changes?  (If you say no, changes will be discarded.)", "Unsaved Road Changes",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        previousSegment.Save();
                    }
                    else
                    {
                        previousSegment.UndoChanges();
                    }
                }

                // The custom-field handlers move from the previous segment to the current one.
                // When both are the same object, as with the Curve button, the handlers are
                // removed and added back once.
                if (previousSegment != null)
                {
                    previousSegment.CustomFields.CustomData.DirtyStateChanged -= CustomFields_IsDirtyChanged;
                    previousSegment.CustomFields.CustomFieldsDefinitionChanged -= _RoadDataManager_CustomFieldsDefinitionChanged;
                }
                _RoadDataManager.CurrentSegment.CustomFields.CustomData.DirtyStateChanged += CustomFields_IsDirtyChanged;
                _RoadDataManager.CurrentSegment.CustomFields.CustomFieldsDefinitionChanged += _RoadDataManager_CustomFieldsDefinitionChanged;

                // The grids are rebuilt before the styling is cleared, so the new segment starts
                // with Save and Undo in their normal style.
                PopulateInventoryData();
                PopulateSurfaceData();
                ToggleUnsavedChangesIndication(false);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Runs after a custom-field definition change and attaches the unsaved-styling handler to
        /// the current segment's custom data. With no current segment it does nothing.
        /// </summary>
        private void _RoadDataManager_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e)
        {
            if (_RoadDataManager.CurrentSegment != null)
            {
                _RoadDataManager.CurrentSegment.CustomFields.CustomData.DirtyStateChanged += _RoadDataManager_SegmentDataChanged;
            }
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor is put back in finally, even when saving fails.
                Cursor = Cursors.WaitCursor;

                // Reset Framework Segment Info
                DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.FrameworkSegment.ResetSegment(_RoadDataManager.CurrentSegment.FrameworkSegmentID);

                // Make sure traffic count has at most one decimal place (otherwise it goes and inserts silly numbers somewhere between)
                _RoadDataManager.CurrentSegment.TrafficVolume.Commercial = Math.Round(_RoadDataManager.CurrentSegment.TrafficVolume.Commercial, 1);

                // Save runs after the rounding, so the rounded commercial value is the one
                // written; for example, 12.346 is saved as 12.3.
                _RoadDataManager.CurrentSegment.Save();

                // After the save, the priority score is recalculated and the inventory grid
                // rebuilt to show it. The styling is then cleared and the map layer told to
                // refresh the segment.
                UpdatePriorityScore();
                PopulateInventoryData();
                ToggleUnsavedChangesIndication(false);

                var pLayer = _RoadDataManager.RoadMapLayer;
                using (new HushHelper("IgnoreSelectionChanged")) pLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.ByRSID, _RoadDataManager.CurrentSegment.UID);
            }
            catch (Exception ex) { ex.DisplayException(this); }
            finally { Cursor = Cursors.Default; }
        }

        /// <summary>
        /// The reminder is tied to the current segment's ID and the module's map layer type. The
        /// dialog is modal and has no owner.
        /// </summary>
        private void _AddReminderButton_Click(object sender, EventArgs e)
        {
            try
            {
                var prID = _RoadDataManager.CurrentSegment.ID;
                using (var f = new ReminderAddForm(_RoadModuleManager.MapLayer.RSLayerType, prID))
                {
                    f.ShowDialog();
                }
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Edit and Delete are enabled only when the selected row is tagged with a History; Add
        /// stays as it is. Exceptions go to trace output, so opening the menu never shows an error
        /// dialog.
        /// </summary>
        private void _SurfaceContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                var history = _SurfacePropertyGrid.SelectedPropertyEnumerator.Property.Tag as History;
                _EditHistoryMenuItem.Enabled = (history != null);
                _DeleteHistoryMenuItem.Enabled = (history != null);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Swallowed exception ({0}) Setting enabled on EditHistoryMenuItem: {1}", ex.GetType().Name, ex), typeof(RoadModuleForm).Name);
                // swallow
            }
        }

        /// <summary>
        /// The label column width is recomputed each time a node in the surface grid expands.
        /// </summary>
        private void _SurfacePropertyGrid_PropertyExpanded(object sender, PropertyExpandedEventArgs e)
        {
            _SurfacePropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// When neither the segment nor its custom data is dirty, it returns without asking.
        /// </summary>
        private void _UndoButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!_RoadDataManager.CurrentSegment.DataChanged && !_RoadDataManager.CurrentSegment.CustomFields.CustomData.IsDirty)
                {
                    return;
                }

                if (MessageBox.Show(this, "Undo changes to the current Road Segment?", "Undo Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // CustomFields_IsDirtyChanged is detached while UndoChanges runs, so reverting the
                // custom data does not go through it. It is attached again right after.
                _RoadDataManager.CurrentSegment.CustomFields.CustomData.DirtyStateChanged -= CustomFields_IsDirtyChanged;
                _RoadDataManager.CurrentSegment.UndoChanges();
                _RoadDataManager.CurrentSegment.CustomFields.CustomData.DirtyStateChanged += CustomFields_IsDirtyChanged;
                
                // Only the inventory grid is rebuilt here; the surface grid keeps what it showed.
                PopulateInventoryData();
                ToggleUnsavedChangesIndication(false);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        #endregion

        #region Non-public code

        // ReSharper restore ConditionIsAlwaysTrueOrFalse
        // ReSharper restore ConvertToNullCoalescingCompoundAssignment

        private void AddRatingTreatment()
        {
            // Adds one PASER rating/treatment record through HistoryEditForm. A segment whose
            // SurfaceSubtype is UndefinedValue is refused. The new History is seeded with the
            // segment ID, the current subtype, the user name and two empty strings.
            try
            {
                if (_RoadDataManager.CurrentSegment.SurfaceSubtype == SurfaceSubtype.UndefinedValue)
                {
                    MessageBox.Show(this, "You must have a defined Surface Type before you can add a Rating/Treatment.", "Add Rating/Treatment", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                using (var f = new HistoryEditForm(new History(_RoadDataManager.CurrentSegment.ID, _RoadDataManager.CurrentSegment.SurfaceSubtype,
                                                               CoreUtils.GlobalUserInfo.UserName, string.Empty, string.Empty), _RoadDataManager))
                {
                    // Only Cancel stops here; any other dialog result carries on.
                    if (f.ShowDialog(this) == DialogResult.Cancel) return;

                    // For a RALLANEX non-paved segment that has IBR history, a rating dated after
                    // IBRList[0] offers an IBR reset built from that first IBR, the new date and
                    // the editor. Example: IBRList[0] dated in March and a new rating in June
                    // gives the prompt; a new rating in February does not.
                    if (_RoadDataManager.CurrentSegment.IBRList.Count > 0 && _RoadDataManager.CurrentSegment.SurfaceSubtype.RALLANEXNonPaved && f.History.Date > _RoadDataManager.CurrentSegment.IBRList[0].Date)
                    {
                        if (MessageBox.Show(this, "Inventory Based Rating (IBR) history has been entered for this segment. Would you like to add a new IBR for this segment?", "Add IBR?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            RoadDataManager.AddIBRReset(new List<IBR> { _RoadDataManager.CurrentSegment.IBRList[0] }, f.History.Date, f.History.EditedBy);
                        }
                    }

                    // Rebuild BRATETOR, This was moved here from the history after save add event so it wouldn't run on imports
                    Curve.BRATETOR.RebuildBRATETOR_Segment(_RoadDataManager.ViewManager, _RoadDataManager.CurrentSegment.ID);

                    // Reload record from database (prevents "mythical database constraint violation" on save when any fields from frameworkinfo are null).
                    using (new HushHelper(_SaveButton)) _RoadDataManager.CurrentSegment.Load();

                    // The styling is cleared after the hushed reload, because the reload cannot
                    // change it while the Save button key is hushed.
                    ToggleUnsavedChangesIndication(false);
                    PopulateSurfaceData();

                    var pLayer = _RoadDataManager.RoadMapLayer;
                    using (new HushHelper("IgnoreSelectionChanged")) pLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.ByRSID, _RoadDataManager.CurrentSegment.UID);
                }
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Lets the user edit the current segment's aliases and writes changes to storage straight
        /// away, apart from the segment's own Save.
        /// </summary>
        private void ChangeSegmentName()
        {
            try
            {
                // Show segment names grid, get back new items, deleted items still exist, have deleted=true.
                // Add items with ID == 0 to segment
                List<Alias> aliasList;
                aliasList = SegmentNameForm.Show(_RoadDataManager.CurrentSegment.AliasList, new List<int> { _RoadDataManager.CurrentSegment.ID }, this);

                // Null means dialog was cancelled, nothing returned to us
                if (aliasList == null) return;

                // New aliases carry Alias.NEW_ID and changed ones report DataChanged. With neither
                // kind, the method ends without touching the segment.
                var newAliases = aliasList.Where(a => a.ID == Alias.NEW_ID).ToList();
                var modifiedAliases = aliasList.Where(a => a.DataChanged).ToList();

                if (modifiedAliases.Count > 0 || newAliases.Count > 0)
                {
                    // The segment's alias list is replaced by the dialog's list. DefaultAlias
                    // becomes the last entry with IsDefault set; if none is set, DefaultAlias
                    // keeps its old value.
                    _RoadDataManager.CurrentSegment.AliasList.Clear();
                    foreach (var a in aliasList)
                    {
                        _RoadDataManager.CurrentSegment.AliasList.Add(a);

                        if (a.IsDefault)
                        {
                            _RoadDataManager.CurrentSegment.DefaultAlias = a;
                        }
                    }

                    // Commit changes, only if things are actually different. New power is: editing multiple segments can cause
                    // an alias change to get lost. Changing an alias will cause saves on all segments to that alias, we don't want
                    // to force a change since multi-edit will handle, and changing it would cause subsequent changes to segments to not change.
                    if (modifiedAliases.Count > 0 || newAliases.Count > 0)
                    {
                        // The alias saves and the label update run inside one ExecuteDbTransaction
                        // call, and the label update uses the same transaction object.
                        DALBase.ExecuteDbTransaction(transaction =>
                        {
                            foreach (var a in _RoadDataManager.CurrentSegment.AliasList)
                            {
                                if (a.DataChanged)
                                {
                                    // Each alias is saved against the current segment's ID only
                                    // when its DataChanged is true.
                                    a.Save(_RoadDataManager.CurrentSegment.ID);
                                }
                            }

                            // Since the BasePR were inserted first, that insert wrote the Main road's name 
                            // into the BasePR's FullName. So, we have to make sure it reflects the name of its current main road.
                            const string updateBasePRsSQL = "UPDATE RSUser.TTK_RptSeg_FEA SET Label=@FullName WHERE ID=@ID";
                            DALUtils.Inline.ExecuteNonQuery(transaction, updateBasePRsSQL,
                                "@FullName", _RoadDataManager.CurrentSegment.DefaultAlias.FullName,
                                "@ID", _RoadDataManager.CurrentSegment.ID);
                        }, CoreUtils.GlobalUserInfo.ConnectionInfo);
                    }

                    // After the transaction, the inventory grid, the road layer and the per-user
                    // feature table for all logged-in users are refreshed.
                    PopulateInventoryData();
                    _RoadDataManager.RoadMapLayer.Update();
                    _RoadDataManager.RoadMapLayer.PopulateUserFeatureTableForAllLoggedIn();
                    // The current segment reference is kept before the layer notification and
                    // assigned back after it, so the form ends on the same segment object.
                    var ss = _RoadDataManager.CurrentSegment;
                    _RoadDataManager.RoadMapLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.ByRSID, _RoadDataManager.CurrentSegment.UID);
                    _RoadDataManager.CurrentSegment = ss;
                }
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        private void ChangeSurfaceType()
        {
            try
            {
                // Find the new subtype they want.
                var st = SurfaceSubTypeSelectForm.GetSubType(_RoadDataManager.CurrentSegment.SurfaceSubtype, this);
                // Nothing happens when the picker returns null, the undefined subtype, or the
                // subtype already set.
                if (st == null || st == SurfaceSubtype.UndefinedValue || st == _RoadDataManager.CurrentSegment.SurfaceSubtype) return;

                var updateHistory = false;

                // Update history
                if (_RoadDataManager.CurrentSegment.SurfaceSubtype.SurfTypeID != st.SurfTypeID && _RoadDataManager.CurrentSegment.HistoryList.Count > 0)
                {
                    // Moving to a different surface type while history exists needs OK to
                    // continue, and updateHistory stays false. Example: the current subtype is
                    // under type A, the new one under type B, and there are three history rows, so
                    // this warning appears.
                    var s = "Changing the Surface Type will reset the \ncurrent rating to 0 - Undefined and will archive Rating/Treatment History.";
                    if (MessageBox.Show(this, s, "Change Surface Type", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) return;
                }
                else if (_RoadDataManager.CurrentSegment.HistoryList.Count > 0)
                {
                    // If they are keeping the surface type, it needs to ask to update the history field.
                    const string message = "Would you like to update the Rating/Treatment History to the new subtype? If not, the records will be archived.";
                    // In this branch the surface type stays the same. A Yes sets updateHistory, so
                    // the stored procedure gets true for that argument.
                    if (MessageBox.Show(this, message, "Update History", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        updateHistory = true;
                    }
                }

                // The stored procedure runs before the in-memory subtype changes. Load then
                // re-reads the segment after UpdateSurfaceType. With no history at all, no
                // question is asked and updateHistory goes down as false.
                DALUtils.Procs.ExecuteNonQuery(OMDAL.ConnectionProvider, "dbo.ROAD_UpdateHistoryAfterSubTypeChange",
                    "@SegmentID", _RoadDataManager.CurrentSegment.ID,
                    "@SurfaceSubType", st.ID,
                    "updateHistory", updateHistory);

                _RoadDataManager.CurrentSegment.UpdateSurfaceType(st);
                _RoadDataManager.CurrentSegment.Load();
                PopulateSurfaceData();

                var pLayer = _RoadDataManager.RoadMapLayer;
                using (new HushHelper("IgnoreSelectionChanged")) pLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.ByRSID, _RoadDataManager.CurrentSegment.UID);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Walks every descendant of catEnum until the enumerator reaches the subtree's right
        /// bound, and makes each row read-only. RestrictedToThisLevelAndUnder keeps MoveNext inside
        /// that subtree. The node passed in is left as it is, so its Edit button still works.
        /// </summary>
        private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, PropertyGrid grid)
        {
            // i'm not sure there's a pretty way of doing this.
            PropertyEnumerator pe = catEnum.Children;
            pe.RestrictedToThisLevelAndUnder = true;
            while (pe != pe.RightBound)
            {
                pe.SetPropertyReadOnly();
                pe.MoveNext();
            }
        }

        /// <summary>
        /// Records tied to a project, with ProjectID above 0, are refused here.
        /// </summary>
        private void DeleteHistory(History history)
        {
            try
            {
                if (history.ProjectID > 0)
                {
                    MessageBox.Show(this, "This History record cannot be deleted as there is a Project related to it. You must use the Project Builder to edit this record.", "Delete History", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // The confirm text includes the record's ToString(true), so the user sees which
                // entry will go.
                if (MessageBox.Show(this, "Delete this History item?" + Environment.NewLine + history.ToString(true), "Delete History", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                // The delete goes straight to storage. The BRATETOR rebuild and the reload that follow
                // refresh the derived values and the grid.
                history.Delete();

                // Rebuild BRATETOR on Road
                Curve.BRATETOR.RebuildBRATETOR_Segment(_RoadDataManager.ViewManager, _RoadDataManager.CurrentSegment.ID);

                // Unlike the reloads in AddRatingTreatment and EditHistory, this Load is not
                // hushed.
                _RoadDataManager.CurrentSegment.Load();

                PopulateSurfaceData();

                var pLayer = _RoadDataManager.RoadMapLayer;
                using (new HushHelper("IgnoreSelectionChanged")) pLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.ByRSID, _RoadDataManager.CurrentSegment.UID);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Lets the user type a priority score, or 0 to return to calculation. The score is then
        /// passed through UpdatePriorityScore and shown in the inventory grid.
        /// </summary>
        private void EditPriorityScore()
        {
            try
            {
                // Input is trimmed first. Only whole numbers from 0 to 9999 pass; blank,
                // non-numeric, negative or larger input keeps the box open with a message.
                // Example: ' 42 ' passes, '10000' is refused.
                InputBoxValidatingHandler validatingHandler = args =>
                {
                    if (args.Text.Trim().Length == 0) { args.Cancel = true; args.Message = "A value is required."; return; }
                    var newScore = args.Text.Trim();
                    if (newScore.IsNumeric<int>() == false) { args.Cancel = true; args.Message = "Value must be numeric."; return; }
                    var dScore = int.Parse(newScore);
                    if (dScore < 0) { args.Cancel = true; args.Message = "Value must be positive."; return; }
                    if (dScore > 9999) { args.Cancel = true; args.Message = "Value must be less than 10,000."; return; }
                };

                // The current score is the box's starting text, and the same variable receives the
                // accepted text through the out argument.
                var DefaultResponse = _RoadDataManager.CurrentSegment.PriorityScore.ToString();

                const string title = "Manually Entered Priority Score";
                const string promptText = "Enter a manual priority score for the sgement.\r\n\r\nEnter '0' to reset to calculation mode.";
                if (InputBoxForm.Show(title, promptText, DefaultResponse, validatingHandler, out DefaultResponse) == DialogResult.Cancel)
                {
                    return;
                }
                // Every accepted value fits a short. A positive score turns manual mode on and 0
                // turns it off. Example: '250' stores 250 with PriorityManual true, then
                // UpdatePriorityScore sends both to the database.
                var score = short.Parse(DefaultResponse);
                _RoadDataManager.CurrentSegment.PriorityScore = score;
                if (score > 0)
                {
                    _RoadDataManager.CurrentSegment.PriorityManual = true;
                }
                else
                {
                    _RoadDataManager.CurrentSegment.PriorityManual = false;
                }
                UpdatePriorityScore();
                PopulateInventoryData();
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        private void EditHistory(History history)
        {
            try
            {
                // Project-linked records are refused, as in DeleteHistory.
                if (history.ProjectID > 0)
                {
                    MessageBox.Show(this, "This History record cannot be edited here as there is a Project related to it. You must use the Project Builder to edit this record.", "Edit Rating/Treatment", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // The dialog edits a clone, so a cancel leaves the original untouched.
                History tempHistory = history.Clone();

                using (var f = new HistoryEditForm(tempHistory, _RoadDataManager))
                {
                    if (f.ShowDialog(this) == DialogResult.Cancel) return;

                    // If the clone's ID comes back as History.DELETED_HISTORY, the original is
                    // removed from HistoryList. Otherwise six fields are copied back, and EditedBy
                    // is set to the current user rather than taken from the clone.
                    if (tempHistory.ID == History.DELETED_HISTORY)
                    {
                        _RoadDataManager.CurrentSegment.HistoryList.Remove(history);
                    }
                    else
                    {
                        history.IncludeInCurve = tempHistory.IncludeInCurve;
                        history.Memo = tempHistory.Memo;
                        history.Purpose = tempHistory.Purpose;
                        history.Rating = tempHistory.Rating;
                        history.SurfaceType = tempHistory.SurfaceType;
                        history.Treatment = tempHistory.Treatment;
                        history.EditedBy = CoreUtils.GlobalUserInfo.UserName;
                    }

                    // Rebuild BRATETOR on Road
                    Curve.BRATETOR.RebuildBRATETOR_Segment(_RoadDataManager.ViewManager, _RoadDataManager.CurrentSegment.ID);

                    // Reload record from database (prevents "mythical database constraint violation" on save when any fields from frameworkinfo are null).
                    using (new HushHelper(_SaveButton)) _RoadDataManager.CurrentSegment.Load();

                    ToggleUnsavedChangesIndication(false);
                    PopulateSurfaceData();

                    var pLayer = _RoadDataManager.RoadMapLayer;
                    using (new HushHelper("IgnoreSelectionChanged")) pLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.ByRSID, _RoadDataManager.CurrentSegment.UID);
                }
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Rebuilds the inventory grid from scratch for the current segment. With no segment there
        /// is one placeholder category and the status bar is left as it was. Rows bind to
        /// properties by name on the segment or its child objects, so renaming one of those
        /// properties breaks its row with no compile error.
        /// </summary>
        private void PopulateInventoryData()
        {
            _InventoryPropertyGrid.Clear();

            if (_RoadDataManager.CurrentSegment == null)
            {
                _InventoryPropertyGrid.AppendRootCategory(0, "No Segment Selected");
            }
            else
            {
                var identCat = _InventoryPropertyGrid.AppendRootCategory(0, "Identification");
                // Id -1 with a button feel sends clicks to ChangeSegmentName. The plain rows below
                // use id 0, which no switch case handles.
                var propEnum = _InventoryPropertyGrid.AppendProperty(identCat, -1, "Segment Name", _RoadDataManager.CurrentSegment.DefaultAlias, "FullName", "The default name for the this road segment. Click the button to change the default name or add a new one.");
                propEnum.Property.Feel = _InventoryPropertyGrid.GetRegisteredFeel("button");
                propEnum = _InventoryPropertyGrid.AppendProperty(identCat, 0, "From", _RoadDataManager.CurrentSegment, "FromDescription", "Cross road the segment starts at.");
                propEnum = _InventoryPropertyGrid.AppendProperty(identCat, 0, "To", _RoadDataManager.CurrentSegment, "ToDescription", "Cross road the segment ends at.");
                propEnum = _InventoryPropertyGrid.AppendProperty(identCat, 0, "BMP", _RoadDataManager.CurrentSegment, "BMP", "The point the segment starts at.");
                propEnum = _InventoryPropertyGrid.AppendProperty(identCat, 0, "EMP", _RoadDataManager.CurrentSegment, "EMP", "The point the segment ends at.");
                // Lookup-backed rows show descriptions from an array copied from the lookup with
                // ToArray, so lookup edits appear at the next rebuild.
                propEnum = _InventoryPropertyGrid.AppendProperty(identCat, 0, "City/Twp", _RoadDataManager.CurrentSegment, "CityTownship", "The local jurisdiction that is responsible for this road segment.", new PropertyValueDisplayedAsAttribute(false, Lookups.CityTownshipOwnershipLookup.ToArray()));
                propEnum = _InventoryPropertyGrid.AppendProperty(identCat, 0, "Maintained By", _RoadDataManager.CurrentSegment, "MaintainedBy", "Whether the current Roadsoft jurisdiction is responsible for maintaining this road segment.");
                // The two boolean values are shown as Yes and No.
                propEnum.Property.Value.ResetDisplayedValues("Yes", "No");
                // Owning agency is a managed string value that is not bound to a segment property,
                // and it is made read-only.
                propEnum = _InventoryPropertyGrid.AppendManagedProperty(identCat, 0, "Road Owning Agency", typeof(string), _RoadDataManager.CurrentSegment.OwnerAgency, "The jurisdiction that owns the road segment");
                propEnum.SetPropertyReadOnly();

                var physicalCat = _InventoryPropertyGrid.AppendRootCategory(0, "Physical/Design");
                propEnum = _InventoryPropertyGrid.AppendProperty(physicalCat, 0, "# of Lanes", _RoadDataManager.CurrentSegment, "LanesString", "Number of lanes for this segment.");
                // Validators keep lanes within 0 to 8 and the two widths within 0 to 999.99. The
                // rows edit the string forms of these values.
                propEnum.Property.Value.Validator = new PropertyValidatorMinMaxEx((byte)0, (byte)8);
                propEnum = _InventoryPropertyGrid.AppendProperty(physicalCat, 0, "Surface Width (ft)", _RoadDataManager.CurrentSegment, "WidthString", "");
                propEnum.Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)0, 999.99m);
                propEnum = _InventoryPropertyGrid.AppendProperty(physicalCat, 0, "Right of Way (ft)", _RoadDataManager.CurrentSegment, "RightOfWayString", "Type of easement granted or reserved over the land for transportation purposes, such as a bike trail, public footpath as well as utility transmission lines and pipelines.  Measure is from center of road to each side.");
                propEnum.Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)0, 999.99m);
                var restrictionEnum = _InventoryPropertyGrid.AppendProperty(physicalCat, 0, "Restriction", _RoadDataManager.CurrentSegment.Restriction, "RestrictionType", "Limitations on this road such as types of traffic or traffic at certain times of the year", new PropertyValueDisplayedAsAttribute(false, Lookups.RestrictionTypeLookup.ToArray()));
                // The Edit Lookup Values hyperlink is added as a child of the Restriction row, and
                // the row is left collapsed.
                restrictionEnum = _InventoryPropertyGrid.AppendHyperLinkProperty(restrictionEnum, (int)PropertyIDs.EditLookupRestriction, "Edit Lookup Values...", "Edit existing or create new Restriction");
                _InventoryPropertyGrid.ExpandProperty(restrictionEnum, false);
                propEnum = _InventoryPropertyGrid.AppendProperty(physicalCat, 0, "Restriction Memo", _RoadDataManager.CurrentSegment.Restriction, "Memo", "Additional information about the restriction.",
                    new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                // Memo rows get a multiline editor two lines high; the segment memo further down
                // gets three.
                propEnum.Property.Look = new PropertyMultilineEditLook();
                propEnum.Property.HeightMultiplier = 2;

                // Roadsoft Specific
                var volumeCat = _InventoryPropertyGrid.AppendRootCategory(0, "Traffic Volume");
                propEnum = _InventoryPropertyGrid.AppendProperty(volumeCat, 0, "Traffic Volume", _RoadDataManager.CurrentSegment.TrafficVolume, "Volume", "Low/Med/High rating for actual volume of traffic on this road segment.");
                propEnum = _InventoryPropertyGrid.AppendProperty(volumeCat, 0, "Road Design", _RoadDataManager.CurrentSegment.TrafficVolume, "VolumeDesign", "Low/Med/High rating for volume of traffic this road segment has been designed for.");
                // When the traffic volume is read-only, the commercial row is locked and its
                // description says where it can be edited.
                var tcReadOnlyMessage = _RoadDataManager.CurrentSegment.TrafficVolume.ReadOnly ? " This value is only editable in the Traffic Count Module." : "";
                propEnum = _InventoryPropertyGrid.AppendProperty(volumeCat, 0, "% Commercial",
                    _RoadDataManager.CurrentSegment.TrafficVolume, "CommercialString", $"Percentage of traffic on this road segment that is commercial.{tcReadOnlyMessage}");
                propEnum.Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)0, (decimal)100);
                propEnum.Property.Value.ReadOnly = _RoadDataManager.CurrentSegment.TrafficVolume.ReadOnly;

                var miscCat = _InventoryPropertyGrid.AppendRootCategory(0, "Miscellaneous");
                propEnum = _InventoryPropertyGrid.AppendProperty(miscCat, 0, "User Inventory ID", _RoadDataManager.CurrentSegment, "UserInventoryID", "Agency provided identification number.");
                // Priority Score is shown as text with its mode, such as '87 (calculated)' or '250
                // (manually entered)'. Its id and button feel send clicks to EditPriorityScore,
                // and the Edit Priority Weights link is its child.
                var scoreMessage = _RoadDataManager.CurrentSegment.PriorityManual ? " (manually entered)" : " (calculated)";
                propEnum = _InventoryPropertyGrid.AppendManagedProperty(miscCat, (int)PropertyIDs.EditPriorityScore, "Priority Score", typeof(string), _RoadDataManager.CurrentSegment.PriorityScore + scoreMessage, "The weighted priority score given to the segment.");
                propEnum.Property.Feel = _InventoryPropertyGrid.GetRegisteredFeel("button");
                propEnum = _InventoryPropertyGrid.AppendHyperLinkProperty(propEnum, (int)PropertyIDs.EditPriorityWeights, "Edit Priority Weights...", "Edit priority weights used for calculating priority score.");
                propEnum = _InventoryPropertyGrid.AppendProperty(miscCat, 0, "Memo", _RoadDataManager.CurrentSegment, "Memo", "Additional information related to this segment.",
                    new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                propEnum.Property.Look = new PropertyMultilineEditLook();
                propEnum.Property.HeightMultiplier = 3;

                // MIRE
                var mireCat = _InventoryPropertyGrid.AppendRootCategory(0, "MIRE");
                mireCat.Property.Comment = "Model Inventory Roadway Elements data collected for federal reporting.";
                // Through lanes use the same 0 to 8 range as # of Lanes. For Renteno
                // jurisdictions, the read-only JALLETEC rows hang beneath the local row.
                var mireEnum = _InventoryPropertyGrid.AppendProperty(mireCat, 0, "# of Through Lanes", _RoadDataManager.CurrentSegment, "ThruLanesString", "The total number of through lanes on the segment, excluding auxiliary lanes, such as collector-distributor lanes, HOV lanes, passing lanes, turn lanes, bike lanes, and transit lanes.");
                mireEnum.Property.Value.Validator = new PropertyValidatorMinMaxEx((byte)0, (byte)8);
                // For Renteno jurisdictions, the JALLETEC-supplied values are shown read-only beneath
                // the editable local ones. Framework fields become read-only and the ownership
                // field shows the JALLETEC value instead.
                if (_RoadDataManager.JurisdictionIsRenteno)
                {
                    var jalletecThroughLanesEnum = _InventoryPropertyGrid.AppendProperty(mireEnum, 0, "JALLETEC # of Through Lanes", _RoadDataManager.CurrentSegment, "MDOTMIREThroughLanes", "The total number of through lanes on the segment, excluding auxiliary lanes, such as collector-distributor lanes, HOV lanes, passing lanes, turn lanes, bike lanes, and transit lanes.");
                    jalletecThroughLanesEnum.SetPropertyReadOnly();

                    propEnum = _InventoryPropertyGrid.AppendProperty(jalletecThroughLanesEnum, 0, "Data Source", _RoadDataManager.CurrentSegment, "MDOTMIREThruLaneDataSource", "Source of the JALLETEC # of Thru Lanes data.");
                    propEnum.SetPropertyReadOnly();
                    propEnum = _InventoryPropertyGrid.AppendProperty(jalletecThroughLanesEnum, 0, "Source Type", _RoadDataManager.CurrentSegment, "MDOTMIREThruLaneSourceType", "Source Type of the JALLETEC # of Thru Lanes data.");
                    propEnum.SetPropertyReadOnly();
                }
                propEnum = _InventoryPropertyGrid.AppendProperty(mireCat, 0, "Travel Direction", _RoadDataManager.CurrentSegment, "DividedDirection", "The direction of traffic. Only entered if the road is divided and defined by 2 separate roads on the map.");
                if (_RoadDataManager.JurisdictionIsRenteno)
                {
                    propEnum = _InventoryPropertyGrid.AppendProperty(propEnum, 0, "JALLETEC Travel Direction", _RoadDataManager.CurrentSegment, "MDOTMIRETravelDirection", "The direction of traffic. Only entered if the road is divided and defined by 2 separate roads on the map (from JALLETEC).");
                    propEnum.SetPropertyReadOnly();
                }
                propEnum = _InventoryPropertyGrid.AppendProperty(mireCat, 0, "Access Control", _RoadDataManager.CurrentSegment, "AccessControl", "The degree of access control.");
                if (_RoadDataManager.JurisdictionIsRenteno)
                {
                    propEnum = _InventoryPropertyGrid.AppendProperty(propEnum, 0, "JALLETEC Access Control", _RoadDataManager.CurrentSegment, "MDOTMIREAccessControl", "The degree of access control (from JALLETEC).");
                    propEnum.SetPropertyReadOnly();
                }
                propEnum = _InventoryPropertyGrid.AppendProperty(mireCat, 0, "Median Type", _RoadDataManager.CurrentSegment, "MedianType", "The type of median present on the segment.");
                if (_RoadDataManager.JurisdictionIsRenteno)
                {
                    propEnum = _InventoryPropertyGrid.AppendProperty(propEnum, 0, "JALLETEC Median Type", _RoadDataManager.CurrentSegment, "MDOTMIREMedianType", "The type of median present on the segment (from JALLETEC).");
                    propEnum.SetPropertyReadOnly();
                }
                propEnum = _InventoryPropertyGrid.AppendProperty(mireCat, 0, "Facility Type", _RoadDataManager.CurrentSegment, "FacilityType", "Indication of whether the segment operates as a one- or two-way roadway.");
                if (_RoadDataManager.JurisdictionIsRenteno)
                {
                    propEnum = _InventoryPropertyGrid.AppendProperty(propEnum, 0, "JALLETEC Facility Type", _RoadDataManager.CurrentSegment, "MDOTMIREFacilityType", "Indication of whether the segment operates as a one- or two-way roadway (from JALLETEC).");
                    propEnum.SetPropertyReadOnly();
                }
                // Renteno jurisdictions see only the JALLETEC ownership, read-only. Other
                // jurisdictions get the editable local Govt. Ownership row.
                if (_RoadDataManager.JurisdictionIsRenteno)
                {
                    propEnum = _InventoryPropertyGrid.AppendProperty(mireCat, 0, "JALLETEC Govt. Ownership", _RoadDataManager.CurrentSegment, "MDOTMIREOwnership", "The type of governmental ownership for this road segment (from JALLETEC).");
                    propEnum.SetPropertyReadOnly();
                }
                else
                {
                    propEnum = _InventoryPropertyGrid.AppendProperty(mireCat, 0, "Govt. Ownership", _RoadDataManager.CurrentSegment, "GovernmentOwner", "The type of governmental ownership for this road segment.");
                    _InventoryPropertyGrid.EnableProperty(propEnum, true);
                }
                // "Is Paved" is shown only when JALLETEC supplied a value, and AADT only when JALLETEC's
                // count is positive.
                if (_RoadDataManager.JurisdictionIsRenteno && _RoadDataManager.CurrentSegment.MDOTMIREIsPaved != YesNo99.Null)
                {
                    propEnum = _InventoryPropertyGrid.AppendProperty(mireCat, 0, "Is Paved", _RoadDataManager.CurrentSegment, "MDOTMIREIsPaved", "Whether the road segment is paved or not (according to JALLETEC).");
                    propEnum.SetPropertyReadOnly();
                }
                if (_RoadDataManager.JurisdictionIsRenteno && _RoadDataManager.CurrentSegment.MDOTMIREAADT > 0)
                {
                    propEnum = _InventoryPropertyGrid.AppendProperty(mireCat, 0, "JALLETEC AADT", _RoadDataManager.CurrentSegment, "MDOTMIREAADT", "AADT for the road segment (according to JALLETEC).");
                    propEnum.SetPropertyReadOnly();
                    propEnum = _InventoryPropertyGrid.AppendProperty(mireCat, 0, "JALLETEC AADT Year", _RoadDataManager.CurrentSegment, "MDOTMIREAADTYear", "AADT Year for the road segment (according to JALLETEC).");
                    propEnum.SetPropertyReadOnly();
                }


                // Framework Specific
                var jurisCat = _InventoryPropertyGrid.AppendRootCategory(0, "Framework Info");
                // Fed Aid is always read-only. Function Class, Legal System and National Hwy
                // System are read-only for Renteno jurisdictions and enabled otherwise. Only the
                // non-Renteno Legal System row gets the Add/Edit link.
                propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "Fed Aid", _RoadDataManager.CurrentSegment, "FedAid", "Whether the Road Segment is Fed Aid or not.");
                propEnum.Property.Value.ResetDisplayedValues("Yes", "No");
                propEnum.SetPropertyReadOnly();
                propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "Function Class", _RoadDataManager.CurrentSegment, "NFC", "The National Function Classification for this road segment.", new PropertyValueDisplayedAsAttribute(false, Lookups.NFCLookup.ToArray()));
                if (_RoadDataManager.JurisdictionIsRenteno)
                {
                    propEnum.SetPropertyReadOnly();
                }
                else
                {
                    _InventoryPropertyGrid.EnableProperty(propEnum, true);
                }

                var legalSystemEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "Legal System", _RoadDataManager.CurrentSegment, "LegalSystemAct51", "The Legal Designation for this road segment.", new PropertyValueDisplayedAsAttribute(false, Lookups.LegalSystemLookup.ToArray()));
                if (_RoadDataManager.JurisdictionIsRenteno)
                {
                    legalSystemEnum.SetPropertyReadOnly();
                }
                else
                {
                    _InventoryPropertyGrid.EnableProperty(legalSystemEnum, true);
                    _InventoryPropertyGrid.AppendHyperLinkProperty(legalSystemEnum, (int)PropertyIDs.AddEditLegalSystem, "Add/Edit", "Add, Edit or Delete legal system entries.");
                }
                propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "National Hwy System", _RoadDataManager.CurrentSegment, "NHS", "The National Highway System classification for this road segment.", new PropertyValueDisplayedAsAttribute(false, Lookups.NHSLookup.ToArray()));
                if (_RoadDataManager.JurisdictionIsRenteno)
                {
                    propEnum.SetPropertyReadOnly();
                }
                else
                {
                    _InventoryPropertyGrid.EnableProperty(propEnum, true);
                }
                // The remaining framework rows exist only for Renteno jurisdictions. Control
                // Section and its CS BMP and CS EMP rows appear only when ControlSection is above
                // 0.
                if (_RoadDataManager.JurisdictionIsRenteno)
                {
                    propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "Rural/Urban L", _RoadDataManager.CurrentSegment, "RU_L", "The Rural/Urban Designation for the Left side of the road segment.");
                    if (_RoadDataManager.JurisdictionIsRenteno)
                    {
                        propEnum.SetPropertyReadOnly();
                    }
                    propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "Rural/Urban R", _RoadDataManager.CurrentSegment, "RU_R", "The Rural/Urban Designation for the Right side of the road segment.");
                    if (_RoadDataManager.JurisdictionIsRenteno)
                    {
                        propEnum.SetPropertyReadOnly();
                    }
                    propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "County L | R", _RoadDataManager.CurrentSegment, "CountyString", "");
                    propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "City/Twp L | R", _RoadDataManager.CurrentSegment, "CityTwpString", "");
                    propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "Roundabout ID", _RoadDataManager.CurrentSegment, "RoundaboutID", "");
                    if (_RoadDataManager.JurisdictionIsRenteno)
                    {
                        propEnum.SetPropertyReadOnly();
                    }
                    propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "State Park ID", _RoadDataManager.CurrentSegment, "StateParkID", "");
                    if (_RoadDataManager.JurisdictionIsRenteno)
                    {
                        propEnum.SetPropertyReadOnly();
                    }
                    if (_RoadDataManager.CurrentSegment.ControlSection > 0)
                    {
                        propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "Control Section", _RoadDataManager.CurrentSegment, "ControlSection", "The control section identification for this road segment.");
                        if (_RoadDataManager.JurisdictionIsRenteno)
                        {
                            propEnum.SetPropertyReadOnly();
                        }
                        propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "CS BMP", _RoadDataManager.CurrentSegment, "CSBMP", "The control section's beginning point.");
                        propEnum = _InventoryPropertyGrid.AppendProperty(jurisCat, 0, "CS EMP", _RoadDataManager.CurrentSegment, "CSEMP", "The control section's ending point.");
                    }
                }
               

                // After the grid is built, the status bar is refreshed from the same segment. For
                // example, PR number 1234 with default alias 'Main St' reads '(1234) Main St'.
                _InventoryPropertyGrid.AdjustLabelColumn();
                _StatusLabelPRSegName.Text = $"({_RoadDataManager.CurrentSegment.PRNo}) {_RoadDataManager.CurrentSegment.DefaultAlias.FullName}";
                _StatusLabelFedAid.Text = _RoadDataManager.CurrentSegment.FedAid ? "Fed Aid" : "Non Fed Aid";
                _StatusLabelAct51.Text = $"Legal System: {_RoadDataManager.CurrentSegment.LegalSystemAct51}";
                _StatusLabelNFC.Text = $"NFC: {_RoadDataManager.CurrentSegment.NFC}";
                _StatusLabelOwnerAgency.Text = $"Owner Agency: {_RoadDataManager.CurrentSegment.OwnerAgency}";
            }
        }

        /// <summary>
        /// Sends the segment ID, the manual flag and the current score to ROAD_UpdatePriorityScore,
        /// and stores the scalar it returns, cast to short, as the new score. A failure is shown in
        /// a dialog and the score keeps its old value, so callers go on to rebuild the grid either
        /// way.
        /// </summary>
        private void UpdatePriorityScore()
        {
            try
            {
                var newScore = (short)DALUtils.Procs.GetScalar(
                    CoreUtils.GlobalUserInfo.ConnectionInfo, 
                    "ROAD_UpdatePriorityScore",
                    90,
                    "@segmentID", _RoadDataManager.CurrentSegment.ID,
                    "@manual", _RoadDataManager.CurrentSegment.PriorityManual,
                    "@score", _RoadDataManager.CurrentSegment.PriorityScore);
                _RoadDataManager.CurrentSegment.PriorityScore = newScore;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Rebuilds the surface grid: a Surface category, then the IBR, URCI and PASER
        /// rating/treatment sections. Each history entry becomes a sub-category whose first row has
        /// an Edit button and carries the record as Tag. Its child rows are tagged as well and made
        /// read-only. With no segment there is only a placeholder category.
        /// </summary>
        private void PopulateSurfaceData()
        {
            _SurfacePropertyGrid.Clear();

            if (_RoadDataManager.CurrentSegment == null)
            {
                _SurfacePropertyGrid.AppendRootCategory(0, "No Segment Selected");
            }
            else
            {
                var surfCat = _SurfacePropertyGrid.AppendRootCategory(0, "Surface");
                // The subtype is shown as 'Description (SurfaceType)' in a managed text row, and
                // its button leads to ChangeSurfaceType.
                var propEnum = _SurfacePropertyGrid.AppendManagedProperty(surfCat, (int)PropertyIDs.ChangeSurfaceType, "Surface SubType", typeof(string), $"{_RoadDataManager.CurrentSegment.SurfaceSubtype.Description} ({_RoadDataManager.CurrentSegment.SurfaceSubtype.SurfaceType})", "The Surface sub-type for this segment. Click the button to change the type.");
                propEnum.Property.Feel = _SurfacePropertyGrid.GetRegisteredFeel("button");  
                propEnum = _SurfacePropertyGrid.AppendProperty(surfCat, 0, "MIRE Surface Type", _RoadDataManager.CurrentSegment, "MIRESurfType", "Model Inventory of Roadway Elements (MIRE) Surface Type");
                // Unlike the inventory grid, the JALLETEC MIRE surface rows are added for every
                // jurisdiction, all read-only.
                var jalletecMIRESurfaceTypeEnum = _SurfacePropertyGrid.AppendProperty(propEnum, 0, "JALLETEC MIRE Surface Type", _RoadDataManager.CurrentSegment, "MDOTMIRESurfaceType", "Model Inventory of Roadway Elements (MIRE) Surface Type from JALLETEC");
                jalletecMIRESurfaceTypeEnum.SetPropertyReadOnly();
                propEnum = _SurfacePropertyGrid.AppendProperty(jalletecMIRESurfaceTypeEnum, 0, "Data Source", _RoadDataManager.CurrentSegment, "MDOTMIRESurfTypeDataSource", "Data Source of the JALLETEC MIRE Surface Type");
                propEnum.SetPropertyReadOnly();
                propEnum = _SurfacePropertyGrid.AppendProperty(jalletecMIRESurfaceTypeEnum, 0, "Source Type", _RoadDataManager.CurrentSegment, "MDOTMIRESurfTypeSourceType", "Data Source Type of the JALLETEC MIRE Surface Type");
                propEnum.SetPropertyReadOnly();

                propEnum = _SurfacePropertyGrid.AppendProperty(surfCat, 0, "Current PASER Rating", _RoadDataManager.CurrentSegment, "CurrentRating", "The PASER surface rating for this segment. If the last rating was prior to this year, the rating is calculated based on the deterioration curve.");
                propEnum.SetPropertyReadOnly();
                // With a zero current rating, blank placeholders are shown instead of the
                // segment's BRATETOR and confidence values.
                if (_RoadDataManager.CurrentSegment.CurrentRating == (PavementPaserRatings)0)
                {
                    var fake = new FakeSegment { BRATETOR = String.Empty, Confidence = String.Empty };
                    propEnum = _SurfacePropertyGrid.AppendProperty(surfCat, 0, "BRATETOR", fake, "BRATETOR", "The Remaining Service Life for this segment (the years left before the pavement requires rehab or reconstruction).");
                    propEnum.SetPropertyReadOnly();
                    propEnum = _SurfacePropertyGrid.AppendProperty(surfCat, 0, "Confidence/Curve Fit", fake, "Confidence", "Confidence: How well the rating history fits the deterioration curve calculated from the data.\r\nCurve Fit: How well the rating history fits the default deterioration curve for the surface subtype.\r\n(zero worst, 100 best)");
                    propEnum.SetPropertyReadOnly();
                }
                else
                {
                    propEnum = _SurfacePropertyGrid.AppendProperty(surfCat, 0, "BRATETOR", _RoadDataManager.CurrentSegment, "BRATETOR", "The Remaining Service Life for this segment (the years left before the pavement requires rehab or reconstruction).");
                    propEnum.SetPropertyReadOnly();
                    propEnum = _SurfacePropertyGrid.AppendProperty(surfCat, 0, "Confidence/Curve Fit", _RoadDataManager.CurrentSegment, "ConfidenceAndFit", "Confidence: How well the rating history fits the deterioration curve calculated from the data.\r\nCurve Fit: How well the rating history fits the default deterioration curve for the surface subtype.\r\n(zero worst, 100 best)");
                    propEnum.SetPropertyReadOnly();
                }
                propEnum = _SurfacePropertyGrid.AppendProperty(surfCat, 0, "YLR", _RoadDataManager.CurrentSegment, "YearLastResurfaced", "The year this segment was last resurfaced.");
                propEnum.SetPropertyReadOnly();

                // IBR
                var ibrList = _RoadDataManager.CurrentSegment.IBRList;
                // A RALLANEX non-paved segment with no IBRs gets an empty section with an Add
                // link. Any segment with IBRs gets the list. A segment that is not RALLANEX
                // non-paved and has no IBRs gets no IBR section.
                if (ibrList.Count == 0 && _RoadDataManager.CurrentSegment.SurfaceSubtype.RALLANEXNonPaved)
                {
                    surfCat = _SurfacePropertyGrid.AppendRootCategory(0, "No Inventory Based Rating (IBR) History");
                    propEnum = _SurfacePropertyGrid.AppendHyperLinkProperty(surfCat, (int)PropertyIDs.AddIBR, "Add New IBR...", "");
                }
                else if (ibrList.Count > 0)
                {
                    surfCat = _SurfacePropertyGrid.AppendRootCategory(0, "Inventory Based Rating (IBR) History");
                    propEnum = _SurfacePropertyGrid.AppendHyperLinkProperty(surfCat, (int)PropertyIDs.AddIBR, "Add New IBR...", "");
                    foreach (var i in ibrList)
                    {
                        // Sub-category title example: IBR number 5 with ratings 2, 3 and 1 reads
                        // '<date> - IBR: 5 (W:2 - D:3 - S:1)'.
                        var ss = i.Date.ToShortDateString();
                        ss += $" - IBR: {i.IBRNumber} (W:{i.WidthRating} - D:{i.DrainageRating} - S:{i.StructureRating})";
                        var sc = _SurfacePropertyGrid.AppendSubCategory(surfCat, 0, ss);
                        var pe = _SurfacePropertyGrid.AppendProperty(sc, (int)PropertyIDs.EditIBR, "IBR Number", i, "IBRNumber", "");
                        pe.Property.Feel = _SurfacePropertyGrid.GetRegisteredFeel("button");
                        pe.Property.Tag = i;

                        // Child rows use the IBR's ID as their property id.
                        // DisableSmartPropertyGridChildren later makes them read-only, so only the
                        // IBR Number row's button acts.
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, i.ID, "Width Rating", i, "WidthRating", "");
                        propEnum.Property.Tag = i;
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, i.ID, "Drainage Rating", i, "DrainageRating", "");
                        propEnum.Property.Tag = i;
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, i.ID, "Structure Rating", i, "StructureRating", "");
                        propEnum.Property.Tag = i;
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, i.ID, "Edited By", i, "EditedBy", "");
                        propEnum.Property.Tag = i;
                        // A crew row is added only when its text is not null or empty.
                        if (!i.RegionCrew.IsNullOrEmpty())
                        {
                            propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "Region Crew", i, "RegionCrew", "");
                            propEnum.Property.Tag = i;
                        }
                        if (!i.JALLETECCrew.IsNullOrEmpty())
                        {
                            propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "JALLETEC Crew", i, "JALLETECCrew", "");
                            propEnum.Property.Tag = i;
                        }
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, i.ID, "Memo", i, "Memo", "");
                        propEnum.Property.Tag = i;
                        propEnum.Property.Look = new PropertyMultilineEditLook();
                        propEnum.Property.HeightMultiplier = 2;
                        // Child rows are display-only. Changes go through the Edit button so they
                        // pass through the edit dialog and the BRATETOR rebuild.
                        DisableSmartPropertyGridChildren(pe, _SurfacePropertyGrid);
                    }
                }

                // URCI
                if (_RoadDataManager.CurrentSegment.URCISampleList.Count > 0)
                {
                    // URCI samples are listed only when there are some. Each Rating button leads
                    // to EditURCI with the sample as Tag, and child rows use the sample's UID as
                    // their id.
                    surfCat = _SurfacePropertyGrid.AppendRootCategory(0, "URCI Sample History");
                    propEnum = _SurfacePropertyGrid.AppendHyperLinkProperty(surfCat, (int)PropertyIDs.OpenURCIChart, "Open URCI Samples Chart...", "");
                    foreach (URCISample rating in _RoadDataManager.CurrentSegment.URCISampleList)
                    {
                        string name = rating.InspectionDate.ToShortDateString();
                        name += $" - URCI Value: {rating.URCI} ({rating.RatingDescription})";
                        var subCat = _SurfacePropertyGrid.AppendSubCategory(surfCat, 0, name);
                        var pe = _SurfacePropertyGrid.AppendProperty(subCat, (int)PropertyIDs.EditURCI, "Rating", rating, "RatingDescription", "");
                        pe.Property.Feel = _SurfacePropertyGrid.GetRegisteredFeel("button");
                        pe.Property.Tag = rating;

                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, rating.UID, "Total Deduct Value", rating, "TotalDeductValue", "");
                        propEnum.Property.Tag = rating;
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, rating.UID, "qValue", rating, "qValue", "");
                        propEnum.Property.Tag = rating;
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, rating.UID, "URCI", rating, "URCI", "");
                        propEnum.Property.Tag = rating;
                        DisableSmartPropertyGridChildren(pe, _SurfacePropertyGrid);
                    }
                }

                // Rating/Treatment
                if (_RoadDataManager.CurrentSegment.HistoryList.Count == 0)
                {
                    // The PASER section always exists with an Add link, so the first rating can be
                    // added from an empty history.
                    surfCat = _SurfacePropertyGrid.AppendRootCategory(0, "No PASER Rating/Treatment History");
                    propEnum = _SurfacePropertyGrid.AppendHyperLinkProperty(surfCat, (int)PropertyIDs.AddRatingTreatment, "Add PASER Rating/Treatment...", "");
                }
                else
                {
                    surfCat = _SurfacePropertyGrid.AppendRootCategory(0, "PASER Rating/Treatment History");
                    propEnum = _SurfacePropertyGrid.AppendHyperLinkProperty(surfCat, (int)PropertyIDs.AddRatingTreatment, "Add PASER Rating/Treatment...", "");
                    foreach (History rating in _RoadDataManager.CurrentSegment.HistoryList)
                    {
                        string name = rating.Date.ToShortDateString();
                        // Title suffixes: a zero rating with Validated purpose and no treatment,
                        // on a RALLANEX non-paved surface, gets '(RALLANEX Validated/IBR Rating)'.
                        // A treatment with ID above 0 adds its name in brackets.
                        if (rating.Rating == 0 && rating.Purpose.ID == (int)PurposeLookupValues.Validated && rating.Treatment.ID == 0 && rating.SurfaceType.RALLANEXNonPaved) name += " (RALLANEX Validated/IBR Rating)";
                        if (rating.Treatment.ID > 0) name += $" ({rating.Treatment.Name})";
                        var historyCat = _SurfacePropertyGrid.AppendSubCategory(surfCat, 0, name);
                        var pe = _SurfacePropertyGrid.AppendProperty(historyCat, (int)PropertyIDs.EditHistory, "PASER Rating", rating, "Rating", "");
                        pe.Property.Feel = _SurfacePropertyGrid.GetRegisteredFeel("button");
                        pe.Property.Tag = rating;

                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "Surface SubType", rating, "SurfaceType", "");
                        propEnum.Property.Tag = rating;
                        // Treatment and Project ID rows appear only when those values are
                        // non-zero. A ProjectID above 0 is what makes EditHistory and
                        // DeleteHistory refuse the record.
                        if (rating.Treatment.ID != 0)
                        {
                            propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "Treatment", rating, "Treatment", "");
                            propEnum.Property.Tag = rating;
                        }
                        if (rating.ProjectID != 0)
                        {
                            propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "Project ID", rating, "ProjectIDString", "");
                            propEnum.Property.Tag = rating;
                        }
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "Include In Curve", rating, "IncludeInCurve", "");
                        propEnum.Property.Value.ResetDisplayedValues("Yes", "No");
                        propEnum.Property.Tag = rating;
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "Edited By", rating, "EditedBy", "");
                        propEnum.Property.Tag = rating;
                        if (!rating.RegionCrew.IsNullOrEmpty())
                        {
                            propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "Region Crew", rating, "RegionCrew", "");
                            propEnum.Property.Tag = rating;
                        }
                        if (!rating.JALLETECCrew.IsNullOrEmpty())
                        {
                            propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "JALLETEC Crew", rating, "JALLETECCrew", "");
                            propEnum.Property.Tag = rating;
                        }
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "Purpose", rating, "Purpose", "", new PropertyValueDisplayedAsAttribute(false, Lookups.RatingPurposeLookup.ToArray()));
                        propEnum.Property.Tag = rating;
                        propEnum = _SurfacePropertyGrid.AppendProperty(pe, 0, "Comments", rating, "Memo", "");
                        propEnum.Property.Tag = rating;
                        propEnum.Property.Look = new PropertyMultilineEditLook();
                        propEnum.Property.HeightMultiplier = 3;
                        DisableSmartPropertyGridChildren(pe, _SurfacePropertyGrid);
                    }
                }

                // The label column is sized once all sections are in place.
                _SurfacePropertyGrid.AdjustLabelColumn();
            }
        }

        /// <summary>
        /// Keeps only the first unbroken run of rated history rows whose subtype description
        /// matches the segment's current one, in HistoryList order. Example with current Asphalt:
        /// [Gravel 5, Asphalt 0, Asphalt 7, Asphalt 6, Gravel 4]. Dropping zero ratings removes
        /// Asphalt 0. The leading Gravel 5 goes next. The run Asphalt 7, Asphalt 6 is kept and
        /// Gravel 4 after it is deleted.
        /// </summary>
        private DataTable PopulateSurfaceHistoryDataTableForCurve()
        {
            using (DataTable SurfaceHistory = new DataTable())
            {
                SurfaceHistory.Columns.Add("ID", typeof(int));
                SurfaceHistory.Columns.Add("RatingDate", typeof(DateTime));
                SurfaceHistory.Columns.Add("SurfaceType", typeof(string));
                SurfaceHistory.Columns.Add("Treatment", typeof(string));
                SurfaceHistory.Columns.Add("Rating", typeof(int));
                SurfaceHistory.Columns.Add("UseInCurve", typeof(bool));

                foreach (var item in _RoadDataManager.CurrentSegment.HistoryList)
                {
                    SurfaceHistory.Rows.Add(item.ID, item.Date, item.SurfaceType.Description, item.Treatment.Name, item.Rating, item.IncludeInCurve);
                }

                // Clean up dates that don't have valid ratings.
                var rows = SurfaceHistory.Select("Rating = 0");
                // AcceptChanges after each pass removes the rows marked deleted, so the next pass
                // starts from a clean table.
                foreach (var row in rows) row.Delete();
                SurfaceHistory.AcceptChanges();

                // Clean up dates before the current surface type was defined.
                var cs = SurfaceHistory.AsEnumerable()
                    .TakeWhile(row => row.Field<string>("SurfaceType").Trim() != _RoadDataManager.CurrentSegment.SurfaceSubtype.Description.Trim());
                // Deletes leading rows up to the first whose trimmed subtype description equals
                // the current one.
                foreach (var row in cs) row.Delete();
                SurfaceHistory.AcceptChanges();

                // Cleaup dates that are older than the most recent change in surface type.
                var os = SurfaceHistory.AsEnumerable()
                    .SkipWhile(row => row.Field<string>("SurfaceType").Trim() == _RoadDataManager.CurrentSegment.SurfaceSubtype.Description.Trim());
                // Keeps the leading matching rows and deletes every row after the first one that
                // does not match, matching or not.
                foreach (var row in os) row.Delete();
                SurfaceHistory.AcceptChanges();

                return SurfaceHistory;
            }
        }

        /// <summary>
        /// One row per ADT entry of the current segment: its date, its count and whether it was an
        /// actual count.
        /// </summary>
        private DataTable PopulateADTDataTableForReport()
        {
            using (var ADT = new DataTable())
            {
                ADT.Columns.Add("ADT_Date", typeof(DateTime));
                ADT.Columns.Add("ADT", typeof(int));
                ADT.Columns.Add("Actual", typeof(bool));

                foreach (var item in _RoadDataManager.CurrentSegment.ADTList)
                {
                    ADT.Rows.Add(item.Date, item.Count, item.Actual);
                }

                return ADT;
            }
        }

        /// <summary>
        /// One row per scheduled maintenance entry, with the subtype description and the treatment
        /// name.
        /// </summary>
        private DataTable PopulateScheduledMaintenanceDataTableForReport()
        {
            using (var ScheduledMaintenance = new DataTable())
            {
                ScheduledMaintenance.Columns.Add("ScheduledDate", typeof(DateTime));
                ScheduledMaintenance.Columns.Add("SurfaceSubtype", typeof(string));
                ScheduledMaintenance.Columns.Add("Treatment", typeof(string));

                foreach (var item in _RoadDataManager.CurrentSegment.ScheduledMaintenanceList)
                {
                    ScheduledMaintenance.Rows.Add(item.ScheduledDate, item.SurfaceSubType.Description, item.Treatment.Name);
                }

                return ScheduledMaintenance;
            }
        }

        /// <summary>
        /// Same rows as the curve table, but unfiltered and without the ID column, in HistoryList
        /// order.
        /// </summary>
        private DataTable PopulateSurfaceHistoryDataTableForReport()
        {
            using (var SurfaceHistory = new DataTable())
            {
                SurfaceHistory.Columns.Add("RatingDate", typeof(DateTime));
                SurfaceHistory.Columns.Add("SurfaceType", typeof(string));
                SurfaceHistory.Columns.Add("Treatment", typeof(string));
                SurfaceHistory.Columns.Add("Rating", typeof(int));
                SurfaceHistory.Columns.Add("UseInCurve", typeof(bool));

                foreach (var item in _RoadDataManager.CurrentSegment.HistoryList)
                {
                    SurfaceHistory.Rows.Add(item.Date, item.SurfaceType.Description, item.Treatment.Name, item.Rating, item.IncludeInCurve);
                }

                return SurfaceHistory;
            }
        }

        /// <summary>
        /// One row of base, drain and ride ratings per OtherRatingList entry.
        /// </summary>
        private DataTable PopulateOtherRatingsDataTableForReport()
        {
            using (var OtherRatings = new DataTable())
            {
                OtherRatings.Columns.Add("RatingDate", typeof(DateTime));
                OtherRatings.Columns.Add("Base", typeof(int));
                OtherRatings.Columns.Add("Drain", typeof(int));
                OtherRatings.Columns.Add("Ride", typeof(int));

                foreach (var item in _RoadDataManager.CurrentSegment.OtherRatingList)
                {
                    OtherRatings.Rows.Add(item.Date, item.BaseRating, item.DrainRating, item.RideRating);
                }

                return OtherRatings;
            }
        }

        /// <summary>
        /// Builds a one-row table of the segment for the report. Values are added by position, so
        /// the Rows.Add arguments must follow the column order exactly; a new column needs its
        /// value at the matching place.
        /// </summary>
        private DataTable PopulateDataTableForReport()
        {
            var data = _RoadDataManager.CurrentSegment;

            using (var currentRoad = new DataTable())
            {
                currentRoad.Columns.Add("SegName");
                currentRoad.Columns.Add("PRNo", typeof(int));
                currentRoad.Columns.Add("IRRClass");
                currentRoad.Columns.Add("IRRCode");
                currentRoad.Columns.Add("Act51");
                currentRoad.Columns.Add("NFC");
                currentRoad.Columns.Add("BMP", typeof(decimal));
                currentRoad.Columns.Add("EMP", typeof(decimal));
                currentRoad.Columns.Add("FromDesc");
                currentRoad.Columns.Add("ToDesc");
                currentRoad.Columns.Add("SurfWidth", typeof(decimal));
                currentRoad.Columns.Add("NoLanes", typeof(byte));
                currentRoad.Columns.Add("YearLastResurf");
                currentRoad.Columns.Add("RightOfWay", typeof(decimal));
                currentRoad.Columns.Add("Commercial", typeof(decimal));
                currentRoad.Columns.Add("TrafVol");
                currentRoad.Columns.Add("TrafVolDesign");
                currentRoad.Columns.Add("TrafVol_Est", typeof(bool));
                currentRoad.Columns.Add("AADT", typeof(int));
                currentRoad.Columns.Add("AADTYear", typeof(short));
                currentRoad.Columns.Add("CityTwp");
                currentRoad.Columns.Add("ShWidthL1", typeof(decimal));
                currentRoad.Columns.Add("ShTypeL1");
                currentRoad.Columns.Add("ShWidthR1", typeof(decimal));
                currentRoad.Columns.Add("ShTypeR1");
                currentRoad.Columns.Add("ShWidthL2", typeof(decimal));
                currentRoad.Columns.Add("ShTypeL2");
                currentRoad.Columns.Add("ShWidthR2", typeof(decimal));
                currentRoad.Columns.Add("ShTypeR2");
                currentRoad.Columns.Add("CurbTypeL");
                currentRoad.Columns.Add("CurbConfigurationL");
                currentRoad.Columns.Add("CurbRatingYearL", typeof(short));
                currentRoad.Columns.Add("CurbRevealL");
                currentRoad.Columns.Add("CurbRatingL");
                currentRoad.Columns.Add("CurbYearBuiltL", typeof(short));
                currentRoad.Columns.Add("CurbTypeR");
                currentRoad.Columns.Add("CurbConfigurationR");
                currentRoad.Columns.Add("CurbRatingYearR", typeof(short));
                currentRoad.Columns.Add("CurbRevealR");
                currentRoad.Columns.Add("CurbRatingR");
                currentRoad.Columns.Add("CurbYearBuiltR", typeof(short));
                currentRoad.Columns.Add("Generic1Label");
                currentRoad.Columns.Add("Generic2Label");
                currentRoad.Columns.Add("Generic3Label");
                currentRoad.Columns.Add("Generic4Label");
                currentRoad.Columns.Add("Generic1");
                currentRoad.Columns.Add("Generic2");
                currentRoad.Columns.Add("Generic3");
                currentRoad.Columns.Add("Generic4");
                currentRoad.Columns.Add("Memo");
                currentRoad.Columns.Add("MaintainedBy", typeof(bool));
                currentRoad.Columns.Add("RestrictType");
                currentRoad.Columns.Add("RestrictMemo");
                currentRoad.Columns.Add("SurfSubType");
                currentRoad.Columns.Add("BRATETOR", typeof(short));
                currentRoad.Columns.Add("BRATETORConfidence", typeof(short));
                currentRoad.Columns.Add("CurveFit", typeof(short));
                currentRoad.Columns.Add("CurrRating", typeof(short));
                currentRoad.Columns.Add("CityTwpLR");
                currentRoad.Columns.Add("CountyLR");
                currentRoad.Columns.Add("Act51NFC");
                currentRoad.Columns.Add("SurfaceSpec");
                currentRoad.Columns.Add("SurfaceThickness", typeof(decimal));
                currentRoad.Columns.Add("WearingACType");
                currentRoad.Columns.Add("SurfaceSpecNotes");
                currentRoad.Columns.Add("SurfaceGeotextile");
                currentRoad.Columns.Add("IntermediateSpec");
                currentRoad.Columns.Add("IntermediateThickness", typeof(decimal));
                currentRoad.Columns.Add("IntermediateACType");
                currentRoad.Columns.Add("LevelingSpec");
                currentRoad.Columns.Add("LevelingThickness", typeof(decimal));
                currentRoad.Columns.Add("LevelingACType");
                currentRoad.Columns.Add("BaseMaterial");
                currentRoad.Columns.Add("BaseSpec");
                currentRoad.Columns.Add("BaseThickness", typeof(decimal));
                currentRoad.Columns.Add("BaseTreatment");
                currentRoad.Columns.Add("BaseSpecNotes");
                currentRoad.Columns.Add("BaseGeotextile");
                currentRoad.Columns.Add("SubBaseMaterial");
                currentRoad.Columns.Add("SubBaseSpec");
                currentRoad.Columns.Add("SubBaseThickness", typeof(decimal));
                currentRoad.Columns.Add("SubBaseTreatment");
                currentRoad.Columns.Add("SubBaseSpecNotes");
                currentRoad.Columns.Add("SubBaseGeotextile");
                currentRoad.Columns.Add("SubGradeSoilSystem");
                currentRoad.Columns.Add("SubGradeGroupClass");
                currentRoad.Columns.Add("SubGradeTreatment");
                currentRoad.Columns.Add("TotalStructuralNo", typeof(decimal));
                currentRoad.Columns.Add("ESAL", typeof(int)); 
                currentRoad.Columns.Add("UserInvID");
                currentRoad.Columns.Add("DividedDirection");
                currentRoad.Columns.Add("AccessControl");
                currentRoad.Columns.Add("MedianType");
                currentRoad.Columns.Add("FacilityType");
                currentRoad.Columns.Add("GovOwner");
                currentRoad.Columns.Add("MIRESurfaceType");

                // The four generic field captions come from ROAD_GenericRef, which must return
                // exactly one row. Any other count throws, for example '0 rows returned when 1 was
                // expected.'
                string GenericLabel1Name, GenericLabel2Name, GenericLabel3Name, GenericLabel4Name;
                using (var dt = DALUtils.Inline.GetDataTable(OMDAL.ConnectionProvider, "SELECT InvLblGen1, InvLblGen2, InvLblGen3, InvLblGen4 from ROAD_GenericRef "))
                {
                    if (dt.Rows.Count != 1)
                        throw new RSEx(dt.Rows.Count + " rows returned when 1 was expected.");

                    var dr = dt.Rows[0];
                    GenericLabel1Name = dr["InvLblGen1"].ToString();
                    GenericLabel2Name = dr["InvLblGen2"].ToString();
                    GenericLabel3Name = dr["InvLblGen3"].ToString();
                    GenericLabel4Name = dr["InvLblGen4"].ToString();
                }

                // Act51NFC joins legal system and NFC with ' | '. A null NFC leaves the text after
                // the separator empty.
                currentRoad.Rows.Add(
                    // Identification
                    data.DefaultAlias.FullName,
                    data.PR.PRNo,
                    data.IRRClass.Description,
                    data.IRRCode.Description,
                    data.LegalSystemAct51.Description,
                    data.NFC.Description,
                    data.BMP,
                    data.EMP,
                    data.FromDescription,
                    data.ToDescription,
                    data.Width,
                    data.Lanes,
                    data.YearLastResurfaced,
                    data.RightOfWay,
                    // Roadsoft Specific
                    data.TrafficVolume.Commercial,
                    data.TrafficVolume.Volume,
                    data.TrafficVolume.VolumeDesign,
                    data.TrafficVolume.VolumeIsEstimated,
                    data.AADT.Count,
                    data.AADT.Year,
                    data.CityTownship.Description,
                    data.Shoulders.Left1.Width,
                    data.Shoulders.Left1.Type.Description,
                    data.Shoulders.Right1.Width,
                    data.Shoulders.Right1.Type.Description,
                    data.Shoulders.Left2.Width,
                    data.Shoulders.Left2.Type.Description,
                    data.Shoulders.Right2.Width,
                    data.Shoulders.Right2.Type.Description,
                    data.CurbGutters.Left.Type.Description,
                    data.CurbGutters.Left.Configuration.Description,
                    data.CurbGutters.Left.RatingYear,
                    data.CurbGutters.Left.Reveal.Description,
                    data.CurbGutters.Left.Rating,
                    data.CurbGutters.Left.YearBuilt,
                    data.CurbGutters.Right.Type.Description,
                    data.CurbGutters.Right.Configuration.Description,
                    data.CurbGutters.Right.RatingYear,
                    data.CurbGutters.Right.Reveal.Description,
                    data.CurbGutters.Right.Rating,
                    data.CurbGutters.Right.YearBuilt,
                    GenericLabel1Name,
                    GenericLabel2Name,
                    GenericLabel3Name,
                    GenericLabel4Name, 
                    data.GenericFields.Generic1.Description,
                    data.GenericFields.Generic2.Description,
                    data.GenericFields.Generic3.Description,
                    data.GenericFields.Generic4.Description,
                    data.Memo,
                    data.MaintainedBy,
                    data.Restriction.RestrictionType.Description,
                    data.Restriction.Memo,
                    // Surface
                    data.SurfaceSubtype.Description,
                    data.BRATETOR,
                    data.Confidence,
                    data.CurveFit,
                    data.CurrentRating,
                    // MIRE
                    data.CityTwpString,
                    data.CountyString,
                    data.LegalSystemAct51.Description + " | " + data.NFC?.ToString(),
                    data.SurfaceDesign.SurfaceSpecification.Description,
                    data.SurfaceDesign.SurfaceThickness,
                    data.SurfaceDesign.WearingACType.Description,
                    data.SurfaceDesign.SurfaceSpecificationNotes,
                    data.SurfaceDesign.SurfaceGeotextile,
                    data.SurfaceDesign.IntermediateSpecification.Description,
                    data.SurfaceDesign.IntermediateThickness,
                    data.SurfaceDesign.IntermediateACType.Description,
                    data.SurfaceDesign.LevelingSpecification.Description,
                    data.SurfaceDesign.LevelingThickness,
                    data.SurfaceDesign.LevelingACType.Description,
                    data.SurfaceDesign.BaseMaterial.Description,
                    data.SurfaceDesign.BaseSpecification.Description,
                    data.SurfaceDesign.BaseThickness,
                    data.SurfaceDesign.BaseTreatment.Description,
                    data.SurfaceDesign.BaseSpecificationNotes,
                    data.SurfaceDesign.BaseGeotextile,
                    data.SurfaceDesign.SubBaseMaterial.Description,
                    data.SurfaceDesign.SubBaseSpecification.Description,
                    data.SurfaceDesign.SubBaseThickness,
                    data.SurfaceDesign.SubBaseTreatment.Description,
                    data.SurfaceDesign.SubBaseSpecificationNotes,
                    data.SurfaceDesign.SubBaseGeotextile,
                    data.SurfaceDesign.SubgradeSoilSystem.Description,
                    data.SurfaceDesign.SubgradeGroupClass.Description,
                    data.SurfaceDesign.SubgradeTreatment.Description,
                    data.SurfaceDesign.TotalStructuralNo,
                    data.SurfaceDesign.ESAL,
                    data.UserInventoryID,
                    data.DividedDirection.ToString(),
                    SharedUtils.GetDescription(data.AccessControl),
                    SharedUtils.GetDescription(data.MedianType),
                    SharedUtils.GetDescription(data.FacilityType),
                    SharedUtils.GetDescription(data.GovernmentOwner),
                    SharedUtils.GetDescription(data.MIRESurfType)
                    );

                return currentRoad;
            }
        }

        /// <summary>
        /// Sets Save and Undo to bold red for unsaved changes, or back to regular system text
        /// colour. Each call builds new fonts from the buttons' current ones. The whole method is
        /// skipped while the Save button is hushed, which is how the hushed reloads leave the
        /// styling alone.
        /// </summary>
        private void ToggleUnsavedChangesIndication(bool unsaved)
        {
            if (HushHelper.IsKeyHushed(_SaveButton)) return; // don't update the fonts/colors if the key is hushed.

            _SaveButton.Font = new Font(_SaveButton.Font, unsaved ? FontStyle.Bold : FontStyle.Regular);
            _SaveButton.ForeColor = unsaved ? Color.Red : SystemColors.ControlText;
            _UndoButton.Font = new Font(_UndoButton.Font, (unsaved) ? FontStyle.Bold : FontStyle.Regular);
            _UndoButton.ForeColor = unsaved ? Color.Red : SystemColors.ControlText;
            _HasUnsavedChanges = unsaved;
        }

        /// <summary>
        /// Need a place holder for data that goes into the surface design grid.
        /// </summary>
        public class FakeSegment
        {
            /// <summary>
            /// Placeholder object whose blank properties are bound to the BRATETOR and confidence rows
            /// when there is no current rating.
            /// </summary>
            public string BRATETOR { get; set; }
            /// <summary>
            /// Bound to the Confidence/Curve Fit row when the current rating is zero;
            /// PopulateSurfaceData sets it to an empty string.
            /// </summary>
            public string Confidence { get; set; }
        }

        /// <summary>
        /// Only EditForm permission on the Road module counts as write access; any other value
        /// returns false. The message box appears only when showMessage is true.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] != ModulePermissions.EditForm)
            {
                if (showMessage)
                {
                    MessageBox.Show("You do not have write permissions for the Road Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            return true;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Raised by the Print button with the five-table DataSet, which is disposed once the
        /// handlers return.
        /// </summary>
        public event PrintSegmentRequestedEventHandler PrintSegmentRequested;

        /// <summary>
        /// Reads the delegate into a local once, so the null check and the call use the same value.
        /// </summary>
        private void OnPrintSegmentRequested(DataSet segmentDataSet)
        {
            var handler = PrintSegmentRequested;
            if (handler != null) handler(segmentDataSet);
        }

        /// <summary>
        /// True while Save and Undo show the unsaved styling.
        /// </summary>
        public bool NeedsSaveIndicator
        {
            get { return _HasUnsavedChanges; }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates and lays out the controls. The status bar spans row 0, the inventory grid fills
        /// the left half and the surface grid the right half of row 1, and the button strip spans
        /// row 2. Only the surface grid gets the history context menu and the expand handler. Both
        /// grids share the click and in-place button handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(RoadModuleForm));
            _TableLayoutPanel = new TableLayoutPanel();
            _SurfacePropertyGrid = new PropertyGrid();
            _SurfaceContextMenu = new ContextMenuStrip(components);
            _AddHistoryMenuItem = new ToolStripMenuItem();
            _EditHistoryMenuItem = new ToolStripMenuItem();
            _DeleteHistoryMenuItem = new ToolStripMenuItem();
            _InventoryPropertyGrid = new PropertyGrid();
            _TableLayoutPanelButtons = new TableLayoutPanel();
            _SaveButton = new Button();
            panel1 = new Panel();
            _UndoButton = new Button();
            _PrintButton = new Button();
            _MultiEditButton = new Button();
            _CurveButton = new Button();
            _AddReminderButton = new Button();
            _StatusBar = new StatusStrip();
            _StatusLabelPRSegName = new ToolStripStatusLabel();
            _StatusLabelFedAid = new ToolStripStatusLabel();
            _StatusLabelAct51 = new ToolStripStatusLabel();
            _StatusLabelNFC = new ToolStripStatusLabel();
            _StatusLabelOwnerAgency = new ToolStripStatusLabel();
            _ToolTip = new ToolTip(components);
            _MultiEditContextMenuStrip = new ContextMenuStrip(components);
            _CurrentPRToolStripMenuItem = new ToolStripMenuItem();
            _AllSegmentsToolStripMenuItem = new ToolStripMenuItem();
            _TableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(_SurfacePropertyGrid)).BeginInit();
            _SurfaceContextMenu.SuspendLayout();
            ((ISupportInitialize)(_InventoryPropertyGrid)).BeginInit();
            _TableLayoutPanelButtons.SuspendLayout();
            _StatusBar.SuspendLayout();
            _MultiEditContextMenuStrip.SuspendLayout();
            base.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.ColumnCount = 2;
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _TableLayoutPanel.Controls.Add(_SurfacePropertyGrid, 1, 1);
            _TableLayoutPanel.Controls.Add(_InventoryPropertyGrid, 0, 1);
            _TableLayoutPanel.Controls.Add(_TableLayoutPanelButtons, 0, 2);
            _TableLayoutPanel.Controls.Add(_StatusBar, 0, 0);
            _TableLayoutPanel.Dock = DockStyle.Fill;
            _TableLayoutPanel.Location = new Point(0, 0);
            _TableLayoutPanel.Margin = new Padding(3, 4, 3, 4);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 3;
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.Size = new Size(992, 858);
            _TableLayoutPanel.TabIndex = 0;
            // 
            // _SurfacePropertyGrid
            // 
            _SurfacePropertyGrid.BorderStyle = BorderStyle.Fixed3D;
            _SurfacePropertyGrid.CommentsHeight = 60;
            _SurfacePropertyGrid.CommentsVisibility = true;
            _SurfacePropertyGrid.ContextMenuStrip = _SurfaceContextMenu;
            _SurfacePropertyGrid.DisabledForeColor = Color.RoyalBlue;
            _SurfacePropertyGrid.Dock = DockStyle.Fill;
            _SurfacePropertyGrid.GridColor = Color.LightSteelBlue;
            _SurfacePropertyGrid.Location = new Point(499, 28);
            _SurfacePropertyGrid.Margin = new Padding(3, 4, 3, 4);
            _SurfacePropertyGrid.Name = "_SurfacePropertyGrid";
            _SurfacePropertyGrid.NavigationKeyMode = PropertyGrid.NavigationKeyModes.Grid;
            _SurfacePropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            _SurfacePropertyGrid.PropertyValueBackColor = SystemColors.Window;
            _SurfacePropertyGrid.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
            _SurfacePropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            _SurfacePropertyGrid.Size = new Size(490, 767);
            _SurfacePropertyGrid.TabIndex = 2;
            _SurfacePropertyGrid.TabKeyNavigationMode = PropertyGrid.TabKeyNavigationModes.ControlsOnly;
            _SurfacePropertyGrid.Text = "propertyGrid1";
            _SurfacePropertyGrid.ToolTipMode = PropertyGrid.ToolTipModes.CenteredToParent;
            _SurfacePropertyGrid.PropertyExpanded += _SurfacePropertyGrid_PropertyExpanded;
            _SurfacePropertyGrid.InPlaceCtrlVisible += _PropertyGrid_InPlaceCtrlVisible;
            _SurfacePropertyGrid.PropertyButtonClicked += _PropertyGrid_PropertyButtonClicked;
            _SurfacePropertyGrid.HyperLinkPropertyClicked += _PropertyGrid_HyperLinkPropertyClicked;
            // 
            // _SurfaceContextMenu
            // 
            _SurfaceContextMenu.Items.AddRange(new ToolStripItem[] { _AddHistoryMenuItem, _EditHistoryMenuItem, _DeleteHistoryMenuItem });
            _SurfaceContextMenu.Name = "_SurfaceContextMenu";
            _SurfaceContextMenu.Size = new Size(202, 70);
            _SurfaceContextMenu.Opening += _SurfaceContextMenu_Opening;
            // 
            // _AddHistoryMenuItem
            // 
            _AddHistoryMenuItem.Name = "_AddHistoryMenuItem";
            _AddHistoryMenuItem.Size = new Size(201, 22);
            _AddHistoryMenuItem.Text = "Add Rating/Treatment...";
            _AddHistoryMenuItem.Click += _AddHistoryMenuItem_Click;
            // 
            // _EditHistoryMenuItem
            // 
            _EditHistoryMenuItem.Name = "_EditHistoryMenuItem";
            _EditHistoryMenuItem.Size = new Size(201, 22);
            _EditHistoryMenuItem.Text = "Edit Selected...";
            _EditHistoryMenuItem.Click += _EditHistoryMenuItem_Click;
            // 
            // _DeleteHistoryMenuItem
            // 
            _DeleteHistoryMenuItem.Name = "_DeleteHistoryMenuItem";
            _DeleteHistoryMenuItem.Size = new Size(201, 22);
            _DeleteHistoryMenuItem.Text = "Delete Selected...";
            _DeleteHistoryMenuItem.Click += _DeleteHistoryMenuItem_Click;
            // 
            // _InventoryPropertyGrid
            // 
            _InventoryPropertyGrid.BorderStyle = BorderStyle.Fixed3D;
            _InventoryPropertyGrid.CommentsHeight = 60;
            _InventoryPropertyGrid.CommentsVisibility = true;
            _InventoryPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            _InventoryPropertyGrid.Dock = DockStyle.Fill;
            _InventoryPropertyGrid.GridColor = Color.LightSteelBlue;
            _InventoryPropertyGrid.Location = new Point(3, 28);
            _InventoryPropertyGrid.Margin = new Padding(3, 4, 3, 4);
            _InventoryPropertyGrid.Name = "_InventoryPropertyGrid";
            _InventoryPropertyGrid.NavigationKeyMode = PropertyGrid.NavigationKeyModes.Grid;
            _InventoryPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            _InventoryPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            _InventoryPropertyGrid.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
            _InventoryPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            _InventoryPropertyGrid.Size = new Size(490, 767);
            _InventoryPropertyGrid.TabIndex = 0;
            _InventoryPropertyGrid.TabKeyNavigationMode = PropertyGrid.TabKeyNavigationModes.ControlsOnly;
            _InventoryPropertyGrid.Text = "propertyGrid1";
            _InventoryPropertyGrid.ToolTipMode = PropertyGrid.ToolTipModes.CenteredToParent;
            _InventoryPropertyGrid.InPlaceCtrlVisible += _PropertyGrid_InPlaceCtrlVisible;
            _InventoryPropertyGrid.PropertyButtonClicked += _PropertyGrid_PropertyButtonClicked;
            _InventoryPropertyGrid.HyperLinkPropertyClicked += _PropertyGrid_HyperLinkPropertyClicked;
            // 
            // _TableLayoutPanelButtons
            // 
            _TableLayoutPanelButtons.AutoSize = true;
            _TableLayoutPanelButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _TableLayoutPanelButtons.ColumnCount = 6;
            _TableLayoutPanel.SetColumnSpan(_TableLayoutPanelButtons, 2);
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            _TableLayoutPanelButtons.Controls.Add(_SaveButton, 4, 1);
            _TableLayoutPanelButtons.Controls.Add(panel1, 0, 0);
            _TableLayoutPanelButtons.Controls.Add(_UndoButton, 3, 1);
            _TableLayoutPanelButtons.Controls.Add(_PrintButton, 0, 1);
            _TableLayoutPanelButtons.Controls.Add(_MultiEditButton, 2, 1);
            _TableLayoutPanelButtons.Controls.Add(_CurveButton, 1, 1);
            _TableLayoutPanelButtons.Controls.Add(_AddReminderButton, 1, 1);
            _TableLayoutPanelButtons.Dock = DockStyle.Fill;
            _TableLayoutPanelButtons.Location = new Point(3, 803);
            _TableLayoutPanelButtons.Margin = new Padding(3, 4, 3, 4);
            _TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
            _TableLayoutPanelButtons.RowCount = 2;
            _TableLayoutPanelButtons.RowStyles.Add(new RowStyle());
            _TableLayoutPanelButtons.RowStyles.Add(new RowStyle());
            _TableLayoutPanelButtons.Size = new Size(986, 51);
            _TableLayoutPanelButtons.TabIndex = 1;
            // 
            // _SaveButton
            // 
            _SaveButton.AutoSize = true;
            _SaveButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _SaveButton.Location = new Point(399, 13);
            _SaveButton.Margin = new Padding(1);
            _SaveButton.Name = "_SaveButton";
            _SaveButton.Padding = new Padding(3, 4, 3, 4);
            _SaveButton.Size = new Size(53, 37);
            _SaveButton.TabIndex = 5;
            _SaveButton.Text = "Save";
            _SaveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ToolTip.SetToolTip(_SaveButton, "Save changes to the currently selected Road Segment.");
            _SaveButton.UseVisualStyleBackColor = true;
            _SaveButton.Click += _SaveButton_Click;
            // 
            // panel1
            // 
            panel1.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            panel1.BorderStyle = BorderStyle.Fixed3D;
            _TableLayoutPanelButtons.SetColumnSpan(panel1, 6);
            panel1.Location = new Point(3, 4);
            panel1.Margin = new Padding(3, 4, 3, 4);
            panel1.Name = "panel1";
            panel1.Size = new Size(980, 4);
            panel1.TabIndex = 4;
            // 
            // _UndoButton
            // 
            _UndoButton.AutoSize = true;
            _UndoButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _UndoButton.Location = new Point(338, 13);
            _UndoButton.Margin = new Padding(1);
            _UndoButton.Name = "_UndoButton";
            _UndoButton.Padding = new Padding(3, 4, 3, 4);
            _UndoButton.Size = new Size(59, 37);
            _UndoButton.TabIndex = 1;
            _UndoButton.Text = "Undo";
            _UndoButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ToolTip.SetToolTip(_UndoButton, "Undo unsaved changes to the currently selected Road Segment");
            _UndoButton.UseVisualStyleBackColor = true;
            _UndoButton.Click += _UndoButton_Click;
            // 
            // _PrintButton
            // 
            _PrintButton.AutoSize = true;
            _PrintButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _PrintButton.Location = new Point(1, 13);
            _PrintButton.Margin = new Padding(1);
            _PrintButton.Name = "_PrintButton";
            _PrintButton.Padding = new Padding(3, 4, 3, 4);
            _PrintButton.Size = new Size(54, 37);
            _PrintButton.TabIndex = 2;
            _PrintButton.Text = "Print";
            _PrintButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ToolTip.SetToolTip(_PrintButton, "Print a report containing info for the current Road S\r\negment.");
            _PrintButton.UseVisualStyleBackColor = true;
            _PrintButton.Click += _PrintButton_Click;
            // 
            // _MultiEditButton
            // 
            _MultiEditButton.AutoSize = true;
            _MultiEditButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _MultiEditButton.Location = new Point(250, 13);
            _MultiEditButton.Margin = new Padding(1);
            _MultiEditButton.Name = "_MultiEditButton";
            _MultiEditButton.Padding = new Padding(3, 4, 3, 4);
            _MultiEditButton.Size = new Size(86, 37);
            _MultiEditButton.TabIndex = 0;
            _MultiEditButton.Text = "Multi-edit";
            _MultiEditButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ToolTip.SetToolTip(_MultiEditButton, "Make bulk changes to the currently selected Road Segments.");
            _MultiEditButton.UseVisualStyleBackColor = true;
            _MultiEditButton.Click += _MultiEditButton_Click;
            // 
            // _CurveButton
            // 
            _CurveButton.AutoSize = true;
            _CurveButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _CurveButton.Location = new Point(57, 13);
            _CurveButton.Margin = new Padding(1);
            _CurveButton.Name = "_CurveButton";
            _CurveButton.Padding = new Padding(3, 4, 3, 4);
            _CurveButton.Size = new Size(61, 37);
            _CurveButton.TabIndex = 6;
            _CurveButton.Text = "Curve";
            _CurveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ToolTip.SetToolTip(_CurveButton, "View/Edit the deterioration curve for the current Road Segment.");
            _CurveButton.UseVisualStyleBackColor = true;
            _CurveButton.Click += _CurveButton_Click;
            // 
            // _AddReminderButton
            // 
            _AddReminderButton.AutoSize = true;
            _AddReminderButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _AddReminderButton.Image = (System.Drawing.Image)(resources.GetObject("_AddReminderButton.Image"));
            _AddReminderButton.Location = new Point(120, 13);
            _AddReminderButton.Margin = new Padding(1);
            _AddReminderButton.Name = "_AddReminderButton";
            _AddReminderButton.Padding = new Padding(3, 4, 3, 4);
            _AddReminderButton.Size = new Size(128, 37);
            _AddReminderButton.TabIndex = 5;
            _AddReminderButton.Text = "Add Reminder";
            _AddReminderButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ToolTip.SetToolTip(_AddReminderButton, "Add Reminder to the currently selected Road Segment.");
            _AddReminderButton.UseVisualStyleBackColor = true;
            _AddReminderButton.Click += _AddReminderButton_Click;
            // 
            // _StatusBar
            // 
            _TableLayoutPanel.SetColumnSpan(_StatusBar, 2);
            _StatusBar.Items.AddRange(new ToolStripItem[] { _StatusLabelPRSegName, _StatusLabelFedAid, _StatusLabelAct51, _StatusLabelNFC, _StatusLabelOwnerAgency });
            _StatusBar.Location = new Point(0, 0);
            _StatusBar.Name = "_StatusBar";
            _StatusBar.Size = new Size(992, 24);
            _StatusBar.TabIndex = 3;
            // 
            // _StatusLabelPRSegName
            // 
            _StatusLabelPRSegName.BorderStyle = Border3DStyle.Etched;
            _StatusLabelPRSegName.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _StatusLabelPRSegName.ForeColor = Color.Black;
            _StatusLabelPRSegName.Name = "_StatusLabelPRSegName";
            _StatusLabelPRSegName.Padding = new Padding(0, 0, 10, 0);
            _StatusLabelPRSegName.Size = new Size(116, 19);
            _StatusLabelPRSegName.Text = "(PRNo) Seg Name";
            // 
            // _StatusLabelFedAid
            // 
            _StatusLabelFedAid.BorderSides = ToolStripStatusLabelBorderSides.Left;
            _StatusLabelFedAid.BorderStyle = Border3DStyle.Etched;
            _StatusLabelFedAid.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _StatusLabelFedAid.ForeColor = Color.Black;
            _StatusLabelFedAid.Name = "_StatusLabelFedAid";
            _StatusLabelFedAid.Padding = new Padding(0, 0, 10, 0);
            _StatusLabelFedAid.Size = new Size(65, 19);
            _StatusLabelFedAid.Text = "Fed Aid:";
            // 
            // _StatusLabelAct51
            // 
            _StatusLabelAct51.BorderSides = ToolStripStatusLabelBorderSides.Left;
            _StatusLabelAct51.BorderStyle = Border3DStyle.Etched;
            _StatusLabelAct51.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _StatusLabelAct51.ForeColor = Color.Black;
            _StatusLabelAct51.Name = "_StatusLabelAct51";
            _StatusLabelAct51.Padding = new Padding(0, 0, 10, 0);
            _StatusLabelAct51.Size = new Size(97, 19);
            _StatusLabelAct51.Text = "Legal System:";
            // 
            // _StatusLabelNFC
            // 
            _StatusLabelNFC.BorderSides = ToolStripStatusLabelBorderSides.Left;
            _StatusLabelNFC.BorderStyle = Border3DStyle.Etched;
            _StatusLabelNFC.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _StatusLabelNFC.ForeColor = Color.Black;
            _StatusLabelNFC.Name = "_StatusLabelNFC";
            _StatusLabelNFC.Padding = new Padding(0, 0, 10, 0);
            _StatusLabelNFC.Size = new Size(49, 19);
            _StatusLabelNFC.Text = "NFC: ";
            // 
            // _StatusLabelOwnerAgency
            // 
            _StatusLabelOwnerAgency.BorderSides = ToolStripStatusLabelBorderSides.Left;
            _StatusLabelOwnerAgency.BorderStyle = Border3DStyle.Etched;
            _StatusLabelOwnerAgency.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            _StatusLabelOwnerAgency.ForeColor = Color.Black;
            _StatusLabelOwnerAgency.Name = "_StatusLabelOwnerAgency";
            _StatusLabelOwnerAgency.Size = new Size(96, 19);
            _StatusLabelOwnerAgency.Text = "Owner Agency:";
            // 
            // _MultiEditContextMenuStrip
            // 
            _MultiEditContextMenuStrip.Items.AddRange(new ToolStripItem[] { _CurrentPRToolStripMenuItem, _AllSegmentsToolStripMenuItem });
            _MultiEditContextMenuStrip.Name = "_DefaultsContextMenuStrip";
            _MultiEditContextMenuStrip.Size = new Size(144, 48);
            // 
            // _CurrentPRToolStripMenuItem
            // 
            _CurrentPRToolStripMenuItem.Name = "_CurrentPRToolStripMenuItem";
            _CurrentPRToolStripMenuItem.Size = new Size(143, 22);
            _CurrentPRToolStripMenuItem.Text = "Current PR";
            _CurrentPRToolStripMenuItem.Click += _CurrentPRToolStripMenuItem_Click;
            // 
            // _AllSegmentsToolStripMenuItem
            // 
            _AllSegmentsToolStripMenuItem.Name = "_AllSegmentsToolStripMenuItem";
            _AllSegmentsToolStripMenuItem.Size = new Size(143, 22);
            _AllSegmentsToolStripMenuItem.Text = "All Segments";
            _AllSegmentsToolStripMenuItem.Click += _AllSegmentsToolStripMenuItem_Click;
            // 
            // RoadModuleForm
            // 
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(992, 858);
            CloseButton = false;
            CloseButtonVisible = false;
            Controls.Add(_TableLayoutPanel);
            DockAreas = DockAreas.Document;
            Font = new Font("Segoe UI", 10F);
            Icon = Properties.Resources.road_icon;
            Margin = new Padding(3, 4, 3, 4);
            Name = "RoadModuleForm";
            Text = "Road Module";
            Shown += Form_Shown;
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            ((ISupportInitialize)(_SurfacePropertyGrid)).EndInit();
            _SurfaceContextMenu.ResumeLayout(false);
            ((ISupportInitialize)(_InventoryPropertyGrid)).EndInit();
            _TableLayoutPanelButtons.ResumeLayout(false);
            _TableLayoutPanelButtons.PerformLayout();
            _StatusBar.ResumeLayout(false);
            _StatusBar.PerformLayout();
            _MultiEditContextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
        }

        private TableLayoutPanel _TableLayoutPanel;
        /// <summary>
        /// Left-hand grid; PopulateInventoryData clears and refills it.
        /// </summary>
        private PropertyGrid _InventoryPropertyGrid;
        /// <summary>
        /// Right-hand grid; PopulateSurfaceData clears and refills it, and its rows' Tags drive the
        /// context menu.
        /// </summary>
        private PropertyGrid _SurfacePropertyGrid;
        private ContextMenuStrip _SurfaceContextMenu;
        private ToolStripMenuItem _EditHistoryMenuItem;
        private ToolStripMenuItem _AddHistoryMenuItem;
        private ToolTip _ToolTip;
        private ToolStripMenuItem _DeleteHistoryMenuItem;
        /// <summary>
        /// Opened at the cursor by the Multi-edit button when the active layer has a selection.
        /// </summary>
        private ContextMenuStrip _MultiEditContextMenuStrip;
        private ToolStripMenuItem _CurrentPRToolStripMenuItem;
        private ToolStripMenuItem _AllSegmentsToolStripMenuItem;
        private StatusStrip _StatusBar;
        private ToolStripStatusLabel _StatusLabelFedAid;
        private ToolStripStatusLabel _StatusLabelAct51;
        private ToolStripStatusLabel _StatusLabelNFC;
        private ToolStripStatusLabel _StatusLabelOwnerAgency;
        private TableLayoutPanel _TableLayoutPanelButtons;
        /// <summary>
        /// Also serves as the hush key that suppresses the unsaved styling during reloads.
        /// </summary>
        private Button _SaveButton;
        /// <summary>
        /// Thin sunken bar across the top of the button strip.
        /// </summary>
        private Panel panel1;
        private Button _UndoButton;
        private Button _PrintButton;
        private Button _MultiEditButton;
        private Button _CurveButton;
        private Button _AddReminderButton;
        private ToolStripStatusLabel _StatusLabelPRSegName;

        #endregion
    }
}
