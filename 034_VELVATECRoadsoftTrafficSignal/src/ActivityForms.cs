/*
 * Runs one property-grid dialog that adds, edits or deletes one kind of traffic signal record per
 * instance: direction faces, lenses, inspections, participation agencies, signal and category
 * definitions, pole and span assignments, work orders and per-device defaults. A public
 * constructor records the ActivityFormLoad mode in _FormType and calls the matching Populate
 * method, which fills the grid either with rows bound to an entity object or with managed rows
 * identified by integer IDs. PropertyChanged re-runs the mode's EditCheck to enable Save and
 * adjusts dependent rows, and Save and Delete switch on _FormType to call EndEdit, an entity Save
 * or stored procedures. The save code finds values again by property ID, so the IDs chosen in the
 * Populate methods (direction and activity codes, negated codes for memos, 99, and the negative
 * enum values) must match across the file.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using VisualHint.SmartPropertyGrid;

using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.ExceptionHandling.WinForms;


using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficSignal.OM;

using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    using DAL = OM.DAL; // the OM's DAL, which this file imports; the project-wide DAL alias would hide it
    public partial class ActivityForm : RSLDCBaseForm
    {
        /// <summary>
        /// Messages shown by SigCat_EditCheck: SIGNALNAME when either description is empty, UNDSIG
        /// when the signal description is "undefined" in any letter case, and DUPLSIG when another
        /// code already has the same signal and category pair.
        /// </summary>
        internal const string SIGNALNAME = "Fill signal and category descriptions";
        internal const string DUPLSIG = "This signal type and category already exist";
        internal const string UNDSIG = "Give signal a description other than Undefined";
        /// <summary>
        /// NOPOLE and NOSPAN are appended as the last choice of the pole and span lists, and the
        /// assignment save methods compare the selected text with them to clear an assignment; both
        /// contain the word that those methods' Contains check requires, so they pass it.
        /// </summary>
        internal const string NOPOLE = "No Pole";
        internal const string NOSPAN = "No Span";

        /// <summary>
        /// Help texts shown in the grid's comments area for the work order rows;
        /// PopulateWorkOrderExisting and PopulateWorkOrderNew both pass them as the row comment.
        /// </summary>
        internal const string WO_1 = "Agency provided identification name/number for this work order";
        internal const string WO_2 = "Date of work order creation";
        internal const string WO_3 = "Current work order status";
        internal const string WO_4 = "Date of work order completion";
        internal const string WO_5 = "Action necessary at this location to complete the work order (Example:  Continuity Testing, Components Testing, etc.)";
        internal const string WO_6 = "Action necessary to this signal to complete the work order (Example:  Continuity Testing, Components Testing, etc.)";
        internal const string WO_7 = "Why this work order is necessary (Example:  Required Testing, Vandalism, Accident Damage, etc.)";
        internal const string WO_8 = "Level of importance of this work order";
        internal const string WO_9 = "Person(s) or department authorizing this work order";
        internal const string WO_10 = "Person or crew assigned to conplete this work order";
        internal const string WO_11 = "Details relevant to successfully completing this work order";
        internal const string WO_12 = "Worker provided information regarding the work performed";

        /// <summary>
        /// Insp_NA is compared exactly against DisplayString and activity values, while the grid
        /// offers "Pass" and "Fail" in mixed case, so every PASS or FAIL comparison upper-cases the
        /// value first.
        /// </summary>
        internal const string Insp_NA = "N/A";
        internal const string Insp_PASS = "PASS";
        internal const string Insp_FAIL = "FAIL";

        /// <summary>
        /// Back color given to the rows whose values the EditCheck methods require, so the user can
        /// see which entries keep Save disabled.
        /// </summary>
        Color RequiredFldColor = Color.LightGoldenrodYellow;

        /// <summary>
        /// Instance fields rather than const because Environment.NewLine is not a compile-time
        /// constant. Both texts end with "Data will be saved." because the checks that show them
        /// only warn: Participation_EditCheck and SigCat_EditCheck still return true after
        /// displaying them.
        /// </summary>
        internal string PERCENTGT100 = "Total participation percent is over 100 for the intersection." + Environment.NewLine +
                                        Environment.NewLine + "Data will be saved.";
        internal string NOABBREV = "Abbreviations are sometimes used instead of descriptions.  You may want to add." + Environment.NewLine +
                                        Environment.NewLine + "Data will be saved.";

        /// <summary>
        /// Mode chosen by the constructor; every event handler switches on it.
        /// PropertyButtonClicked changes it from WorkOrderAdd to WorkOrderEdit once the new work
        /// order has been inserted.
        /// </summary>
        private ActivityFormLoad _FormType;
        /// <summary>
        /// Set only by the constructors that take a Signal; the lens-add, direction, pole, span and
        /// work order code dereferences it, so the constructors taking only an id cannot serve
        /// those modes.
        /// </summary>
        private Signal _Signal;
        /// <summary>
        /// _DeviceCategory, _Lens, _Inspection, _Participation and _WorkOrder each hold the entity
        /// of their mode; bound grid rows write straight into them, and the EditCheck methods also
        /// write defaults and derived values into them.
        /// </summary>
        private DeviceCategory _DeviceCategory;
        private Lens _Lens;
        private Inspection _Inspection;
        private Participation _Participation;
        /// <summary>
        /// Location used for inspection and participation inserts and for the participation percent
        /// total; taken from the loaded entity when editing and from the constructor id when
        /// adding.
        /// </summary>
        private Int32 _LocationID;
        /// <summary>
        /// Null until a work order is loaded or successfully inserted; ActivityForm_FormClosing
        /// only queries the database when it is set.
        /// </summary>
        private WorkOrder _WorkOrder;

        /// <summary>
        /// Working copies of the comma-separated code lists read from SignalDefault; the
        /// default-save methods extend them and write them back to the same object.
        /// </summary>
        private string _DirFacesCsvList;
        private string _LensCsvList;
        /// <summary>
        /// Device code for the default direction and default lens modes; set only by the Int16
        /// constructor, before its populate call, and read by the default-save methods.
        /// </summary>
        private Int16 _DeviceID;
        /// <summary>
        /// Populate_Inspection sets it; while it is zero Inspection_EditCheck returns false, and
        /// AddMultipleActivities scans property IDs 1 up to it.
        /// </summary>
        private Int16 _MaxInspActivities; //this is the number of inspection activities we have defined in the database

        #region Constructors & Destructors

        /// <summary>
        /// Handles the modes that need only the signal. Because the three-argument constructor
        /// chains here, this switch also runs for LensEdit, InspectionEdit and WorkOrderEdit, where
        /// no case matches and only _Signal is stored. PoleAssignment passes 0 as the exception
        /// value and PoleTwoAssignment passes Pole1; PopulatePoleAssignment uses that value both
        /// for the list query and for the title.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, Signal signal)
            : this(eFormType)
        {
            _Signal = signal;
            switch (eFormType)
            {
                case ActivityFormLoad.DirectionEdit:
                    PopulateDirectionFaces(_Signal.ID);
                    break;
                case ActivityFormLoad.LensAdd:
                    PopulateLensNew();
                    break;
                case ActivityFormLoad.PoleAssignment:
                    PopulatePoleAssignment(0);
                    break;
                case ActivityFormLoad.PoleTwoAssignment:
                    PopulatePoleAssignment(_Signal.Pole1);
                    break;
                case ActivityFormLoad.SpanAssignment:
                    PopulateSpanAssignment();
                    break;
                case ActivityFormLoad.WorkOrderAdd:
                    // The InPlaceCtrlVisible handler is attached only in the two work order modes,
                    // so only their in-place buttons get the "Edit" caption.
                    _SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
                    PopulateWorkOrderNew();
                    break;
            }
        }

        /// <summary>
        /// InspectionEdit and WorkOrderEdit cast the signal to SignalLocation to read its
        /// LocationID, so callers must pass that subtype in these modes or the cast throws before
        /// the grid is filled.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, Signal signal, Int32 id)
            : this(eFormType, signal)
        {
            switch (eFormType)
            {
                case ActivityFormLoad.LensEdit:
                    PopulateLensExisting(id, signal.ID);
                    break;
                case ActivityFormLoad.InspectionEdit:
                    PopulateInspectionExisting(((SignalLocation)signal).LocationID, id);
                    break;
                case ActivityFormLoad.WorkOrderEdit:
                    _SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
                    PopulateWorkOrderExisting(((SignalLocation)signal).LocationID, id);
                    break;
            }
        }

        /// <summary>
        /// The id is a location ID for InspectionAdd and ParticipationAdd and a participation ID
        /// for ParticipationEdit. The overload is picked by the argument's static type: an Int32 id
        /// reaches this switch and an Int16 id the next, so a device mode given an int would match
        /// no case and show an empty grid.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, Int32 id)
            : this(eFormType)
        {
            switch (eFormType)
            {
                case ActivityFormLoad.InspectionAdd:
                    PopulateInspectionNew(id);
                    break;
                case ActivityFormLoad.ParticipationAdd:
                    PopulateParticipationNew(id);
                    break;
                case ActivityFormLoad.ParticipationEdit:
                    PopulateParticipationExisting(id);
                    break;
            }
        }

        /// <summary>
        /// Device and default modes; for DeviceEdit the id is the device code, and for the two
        /// default modes it is stored in _DeviceID before the populate call, because the later save
        /// reads it from there.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, Int16 id)
            : this(eFormType)
        {
            switch (eFormType)
            {
                case ActivityFormLoad.DeviceAdd:
                    PopulateDeviceNew();
                    break;
                case ActivityFormLoad.DeviceEdit:
                    PopulateSigCatExisting(id);
                    break;
                case ActivityFormLoad.DefaultDirectionAdd:
                    _DeviceID = id;
                    PopulateDefaultDirectionNew();
                    break;
                case ActivityFormLoad.DefaultLensAdd:
                    _DeviceID = id;
                    PopulateDefaultLensNew();
                    break;
            }
        }

        /// <summary>
        /// Shared setup run first by every public constructor: builds the designer controls, sets
        /// the button images and records the mode, so _FormType is already set when the public
        /// constructor's populate call runs.
        /// </summary>
        private ActivityForm(ActivityFormLoad eFormType)
        {
            InitializeComponent();
            _DeleteButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.delete;
            _Cancel.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _Save.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.save;
            _FormType = eFormType;

            // Applies the shared grid style; each Populate method afterwards sets
            // CommentsVisibility and CommentsHeight itself.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
        }
    
        #endregion


        #region Event Handlers

        /// <summary>
        /// used to set data values to defaults on cancel for entities that require it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _Cancel_Click(Object sender, EventArgs e)
        {
            try
            {
                // Only the lens edit mode calls CancelEdit before closing. Closing still raises
                // ActivityForm_FormClosing, which may remove a work order that has no signal rows.
                if (_FormType == ActivityFormLoad.LensEdit)
                    _Lens.CancelEdit();

                Close();
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        private void _DeleteButton_Click(Object sender, EventArgs e)
        {
            try
            {
                // Every delete case asks for confirmation first; answering No returns before
                // DialogResult is set, leaving the dialog open.
                switch (_FormType)
                {
                    // DeleteDirection removes every direction face row of the signal; the grid is
                    // not rebuilt because the form closes right after.
                    case ActivityFormLoad.DirectionEdit:
                        if (System.Windows.Forms.MessageBox.Show(this, "Delete each direction for this signal?", "Delete Direction Faces", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                            return;
                        else
                            DeleteDirection(_Signal.ID);
                        break;
                    // Deletes the lens loaded by PopulateLensExisting; its pending edit is neither
                    // committed nor cancelled first.
                    case ActivityFormLoad.LensEdit:
                        if (System.Windows.Forms.MessageBox.Show(this, "Delete this Lens item?", "Delete Lens", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                            return;
                        else
                            _Lens.Delete();
                        break;

                    case ActivityFormLoad.ParticipationEdit:
                        if (System.Windows.Forms.MessageBox.Show(this, "Delete participation agency?", "Delete Participation Agency", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                            return;
                        else
                            _Participation.Delete();
                        break;

                    // In the assignment modes Form_Shown relabels this button "Unassigned
                    // Signals". It passes the value of the row selected through
                    // SelectedPropertyEnumerator, positioned on Pole Number by
                    // PopulatePoleAssignment, to AssignHierarchyForm and closes this form after
                    // that dialog returns.
                    case ActivityFormLoad.PoleAssignment:
                        String unassigned = _SmartPropertyGrid.FindProperty(_SmartPropertyGrid.SelectedPropertyEnumerator.Property.Id).Property.Value.GetValue().ToString();
                        using (AssignHierarchyForm frm = new AssignHierarchyForm("pole", unassigned, _Signal))
                            frm.ShowDialog(this);
                        Close();
                        break;


                    // Same flow as the pole case, using the span row and the "span" kind.
                    case ActivityFormLoad.SpanAssignment:
                        String spanunassigned = _SmartPropertyGrid.FindProperty(_SmartPropertyGrid.SelectedPropertyEnumerator.Property.Id).Property.Value.GetValue().ToString();
                        using (AssignHierarchyForm frm = new AssignHierarchyForm("span", spanunassigned, _Signal))
                            frm.ShowDialog(this);
                        Close();
                        break;
                }
                // Reached after every case that did not return, including the assignment cases, so
                // the caller sees OK whenever a delete or the assignment dialog ran.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }
        
        /// <summary>
        /// this function controls save processing for each form type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _Save_Click(Object sender, EventArgs e)
        {
            try
            {
                // Each case closes only after its EditCheck or save method succeeds, so a failed
                // check leaves the dialog open with the user's entries. Exceptions from the save
                // helpers arrive as TrafficSignalOMException and are displayed by the catch below.
                switch (_FormType)
                {
                    case ActivityFormLoad.DeviceAdd:
                        if (SigCat_EditCheck())
                        {
                            // SaveNewSigCat inserts through a stored procedure and stores the
                            // returned code; DeviceEdit instead calls Save on the DeviceCategory
                            // loaded by PopulateSigCatExisting.
                            SaveNewSigCat();
                            Close();
                        }
                        break;

                    case ActivityFormLoad.DeviceEdit:
                        if (SigCat_EditCheck())
                        {
                            _DeviceCategory.Save();
                            Close();
                        }
                        break;

                    case ActivityFormLoad.DirectionEdit:
                        if (DirectionFaces_EditCheck())
                        {
                            // ClearSaveDirection deletes every stored face of the signal and
                            // reinserts only the rows showing Yes.
                            ClearSaveDirection(_Signal.ID);
                            Close();
                        }
                        break;

                    case ActivityFormLoad.DefaultDirectionAdd:
                        if(DirectionFaces_EditCheck())
                        {
                            SaveNewDefaultDirection();
                            Close();
                        }
                        break;

                    case ActivityFormLoad.LensAdd:
                        if (Lens_EditCheck())
                        {
                            // Passes the chosen light style's ID as the lensID argument of
                            // SaveNewLens, together with the bound effective date.
                            SaveNewLens(_Signal.ID, _Lens.LightStyle.ID, _Lens.EffectiveDate);
                            Close();
                        }
                        break;

                    case ActivityFormLoad.DefaultLensAdd:
                        if (Lens_EditCheck())
                        {
                            SaveNewDefaultLens();
                            Close();
                        }
                        break;

                    // Lens edits are committed with EndEdit on the object PopulateLensExisting
                    // loaded; Lens_EditCheck runs only in the two lens add modes.
                    case ActivityFormLoad.LensEdit:
                        _Lens.EndEdit();
                        Close();
                        break;

                    case ActivityFormLoad.InspectionAdd:
                        // Inspection_EditCheck has to run before SaveNewInspection because it is
                        // what copies the test type, failure flag and memo of the tested activity
                        // onto _Inspection.
                        if (Inspection_EditCheck())
                        {
                            SaveNewInspection();
                            Close();
                        }
                        break;

                    case ActivityFormLoad.InspectionEdit:
                        if (Inspection_EditCheck())
                        {
                            // EndEdit commits the header fields, then AddMultipleActivities
                            // inserts one activity row for each activity currently marked Pass or
                            // Fail.
                            _Inspection.EndEdit();
                            AddMultipleActivities();
                            Close();
                        }
                        break;

                    case ActivityFormLoad.ParticipationAdd:
                        if (Participation_EditCheck())
                        {
                            SaveNewParticipation();
                            Close();
                        }
                        break;

                    case ActivityFormLoad.ParticipationEdit:
                        if (Participation_EditCheck())
                        {
                            _Participation.EndEdit();
                            Close();
                        }
                        break;

                    // The assignment saves return false only when the selected text fails their
                    // name check, so the form then stays open.
                    case ActivityFormLoad.PoleAssignment:
                        if (SavePoleAssignment())
                            Close();
                        break;

                    case ActivityFormLoad.PoleTwoAssignment:
                        if (SavePoleTwo())
                            Close();
                        break;

                    case ActivityFormLoad.SpanAssignment:
                        if (SaveSpanAssignment())
                            Close();
                        break;

                    case ActivityFormLoad.WorkOrderEdit:
                        if (WorkOrder_EditCheck())
                        {
                            // Commits the bound edits, then rewrites the location asset through
                            // SaveWorkOrderAssets before reporting OK.
                            _WorkOrder.EndEdit();
                            SaveWorkOrderAssets(_WorkOrder.ID);
                            DialogResult = System.Windows.Forms.DialogResult.OK;
                            Close();
                        }
                        break;

                    case ActivityFormLoad.WorkOrderAdd:
                        // SaveNewWorkOrder runs the edit check, inserts and closes by itself, so
                        // no Close follows here.
                        SaveNewWorkOrder(false);
                        break;
                    }
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// test for activity just added but not applied to work order causing garbage in the database
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActivityForm_FormClosing(Object sender, FormClosingEventArgs e)
        {
            try
            {
                // Applies to both work order modes because an Add form has already inserted its
                // work order once the Signals button has been used.
                if ((_FormType == ActivityFormLoad.WorkOrderAdd) || (_FormType == ActivityFormLoad.WorkOrderEdit))
                {
                    if (_WorkOrder != null)
                    {
                        // The count and the delete share one connection opened here.
                        using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                        {
                            cn.Open();
                            // The left join keeps the work order row with a null signal side only
                            // when it has no SIGNAL_WOSignal rows; with one or more such rows the
                            // isnull filter removes every joined row. A count of 1 therefore means
                            // no signal rows: zero linked rows give 1, three linked rows give 0.
                            Object count = DALUtils.Inline.GetScalar(cn, "Select count(*) from SIGNAL_WorkOrder w left join SIGNAL_WOSignal s on s.WOItemID=w.ID Where w.ID=@woID and isnull(s.WOItemID,-1) = -1",
                                                    "@woID", _WorkOrder.ID);
                            if ((count == null || count == DBNull.Value ? 0 : Convert.ToInt32(count)) == 1)
                            {
                                // GetScalar is used to execute the delete and its result is
                                // ignored. This runs on every close of a work order form,
                                // including after a successful Save.
                                DALUtils.Inline.GetScalar(cn, "Delete from SIGNAL_WorkOrder Where SIGNAL_WorkOrder.ID=@woID", "@woID", _WorkOrder.ID);
                            }
                            cn.Close();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// this is called anytime this form is shown and shows the delete button for the form types that use it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Shown(Object sender, EventArgs e)
        {
            try
            {
                // Hidden by default so only the modes listed below expose the button; the switch
                // turns it back on for them.
                _DeleteButton.Enabled = false;
                _DeleteButton.Visible = false;

                switch (_FormType)
                {
                    case ActivityFormLoad.LensEdit:
                    case ActivityFormLoad.DirectionEdit:
                    case ActivityFormLoad.ParticipationEdit:
                        _DeleteButton.Enabled = true;
                        _DeleteButton.Visible = true;
                        break;

                    // For pole and span assignment the button becomes a launcher for
                    // AssignHierarchyForm unless the signal's category description is exactly
                    // "span" ignoring case; its image is cleared and its width set to 70 for the
                    // new caption.
                    case ActivityFormLoad.PoleAssignment:
                    case ActivityFormLoad.SpanAssignment:
                        if (_Signal.CategoryDescr.ToLower() != "span")
                        {
                            _DeleteButton.Enabled = true;
                            _DeleteButton.Visible = true;
                            _DeleteButton.Text = "Unassigned Signals";
                            _DeleteButton.Image = null;
                            _DeleteButton.Width = 70;
                        }

                        break;
                }
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }


        private void _SmartPropertyGrid_HyperLinkPropertyClicked(Object sender, PropertyHyperLinkClickedEventArgs e)
        {
            // Each lens and inspection grid has one hyperlink row. After the lookup editor closes
            // the whole grid is rebuilt so the edited lookup list is reloaded. Lens values survive
            // because they are bound to _Lens; inspection Work Date and Inspector survive for the
            // same reason, but activity rows are rebuilt from their source, N/A for a new
            // inspection and the stored list for an existing one.
            switch (_FormType)
            {
                case ActivityFormLoad.LensAdd:
                case ActivityFormLoad.LensEdit:
                    ShowLookUp("zlkSIGNAL_LightStyle");
                    Populate_Lens();
                    break;
                case ActivityFormLoad.InspectionAdd:
                case ActivityFormLoad.InspectionEdit:
                    ShowLookUp("zlkSIGNAL_Activity");
                    Populate_Inspection();
                    break;
            }   
        }

        /// <summary>
        /// this method is used to control the contents of the smart property grid button only
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SmartPropertyGrid_InPlaceCtrlVisible(Object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Only in-place button controls are relabelled; other editor controls shown by the
                // grid pass through unchanged.
                if (e.InPlaceCtrl is PropInPlaceButton)
                    ((PropInPlaceButton)e.InPlaceCtrl).ButtonText = "Edit";
            }
            catch (Exception exp)
            {
                CommonUtils.DisplayException(exp, this);
            }
        }

        /// <summary>
        /// Switches available to be used in a single FormType to execute correct method for
        /// getting data and saving changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _SmartPropertyGrid_PropertyButtonClicked(Object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                // Only the Signals rows of the work order grids carry the button feel, and they
                // all share the AppliesToSignals ID, so a click on any of them takes this path.
                if (e.PropertyEnum.Property.Id == (int)WorkOrderFields.AppliesToSignals)
                {
                    if (_FormType == ActivityFormLoad.WorkOrderAdd)
                    {
                        // A new work order needs a user work order ID before it can be inserted;
                        // when the value is empty a message is shown, and when the row is not
                        // found the click is ignored.
                        PropertyEnumerator prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.UserWorkOrderID);
                        if (prop.Property != null)
                        {
                            if (((String)prop.Property.Value.GetValue()).Length == 0)
                            {
                                System.Windows.Forms.MessageBox.Show("Create your Work Order ID before adding detail", "Work Order ID Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return; //user returned without adding work order ID.  leaving tab on screen as a convenience for entering information again
                            }
                        }
                        else
                            return;
                    }
                    // The title tells the first click on an Add form, when no record exists yet,
                    // from later clicks: PopulateWorkOrderExisting below sets the title to "Edit
                    // Work Order", so the next click takes the else branch. SaveNewWorkOrder(true)
                    // skips WorkOrder_EditCheck and keeps the form open, and _FormType switches so
                    // Save and the closing check treat the form as an edit.
                    if (Text == "Add Work Order")
                    {
                        SaveNewWorkOrder(true);
                        _FormType = ActivityFormLoad.WorkOrderEdit;
                        using (WorkOrderAssetSelectForm frm = new WorkOrderAssetSelectForm(_Signal.LocationID, _WorkOrder.ID))
                            frm.ShowDialog(this);
                    }
                    else
                    {
                        // Existing work order: the current edits are committed and the location
                        // asset rewritten before the asset selection dialog opens for the same
                        // location and work order ID.
                        _WorkOrder.EndEdit();
                        SaveWorkOrderAssets(_WorkOrder.ID);
                        using (WorkOrderAssetSelectForm frm = new WorkOrderAssetSelectForm(_Signal.LocationID, _WorkOrder.ID))
                            frm.ShowDialog(this);
                    }
                    // Rebuilds the grid from the database after the selection dialog closes so the
                    // Signals rows show the assets now stored; the rebuild also calls BeginEdit on
                    // a freshly loaded work order.
                    PopulateWorkOrderExisting(_Signal.LocationID, _WorkOrder.ID);
                }
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }


        private void _SmartPropertyGrid_PropertyChanged(Object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                // ID of the changed row; what it means depends on the mode: an activity or
                // direction code, a negated code for a memo row, 99 for the All row, or a
                // CategoryFields or WorkOrderFields value.
                int field = e.PropertyEnum.Property.Id;
                if ((_FormType == ActivityFormLoad.InspectionAdd) || (_FormType == ActivityFormLoad.InspectionEdit))
                {
                    // ID 0 is used for the Work Date and Inspector rows and for categories, so
                    // changes to them skip the memo handling but still re-run the save check.
                    if (field != 0)
                    {
                        if (e.PropertyEnum.Property.Value.DisplayString != Insp_NA)
                        {
                            PropertyEnumerator text = null;
                            // Memo rows use the negated activity code as their ID, e.g. activity 3
                            // keeps its memo at -3; Inspection_EditCheck and AddMultipleActivities
                            // find memos the same way.
                            text = _SmartPropertyGrid.FindProperty(-e.PropertyEnum.Property.Id);
                            if (text.Property == null)
                            {
                                text = _SmartPropertyGrid.FindProperty(e.PropertyEnum.Property.Id);
                                String p_DisplayName = e.PropertyEnum.Property.DisplayName.ToString();
                                Int32 memoName = -e.PropertyEnum.Property.Id;
                                // Appends the memo as a child of the activity row that just
                                // changed, found again by its ID, and expands it.
                                PropertyEnumerator memo = _SmartPropertyGrid.AppendManagedProperty(text, memoName, "Memo", typeof(String), "",
                                                                                                   "Any additional information to note for " + p_DisplayName);
                                _SmartPropertyGrid.ExpandProperty(memo, true);
                                memo.Property.Look = new PropertyMultilineEditLook();
                                memo.Property.HeightMultiplier = 3;
                                memo.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("multilineedit");
                            }
                        }
                        else
                        {
                            // Choosing N/A removes the memo row, discarding any text typed into
                            // it.
                            PropertyEnumerator removeprop = _SmartPropertyGrid.FindProperty(-e.PropertyEnum.Property.Id);
                            if (removeprop.Property != null)
                                _SmartPropertyGrid.DeleteProperty(removeprop);
                        }
                    }
                    // Besides setting Save, Inspection_EditCheck copies the test type, failure
                    // flag and memo into _Inspection, so this call also keeps the entity in step
                    // with the grid.
                    if (Inspection_EditCheck())
                        _Save.Enabled = true;
                    else
                        _Save.Enabled = false;
                }

                if ((_FormType == ActivityFormLoad.DeviceAdd) || (_FormType == ActivityFormLoad.DeviceEdit))
                {
                    // When the category changes, the abbreviation of a stored category with that
                    // description is looked up; the query reads the bound _DeviceCategory.Category
                    // rather than the grid value.
                    if (field == (int)CategoryFields.CategoryDescr)
                    {
                        PropertyEnumerator prop = _SmartPropertyGrid.FindProperty((int)CategoryFields.CategoryDescr);
                        if (prop.Property != null)
                        {
                            DataRow row = DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT CatAbbreviation FROM zlkSIGNAL_Device Where CatDescription = @cat",
                                                                                    "@cat", _DeviceCategory.Category);
                            if (row != null)
                            {
                                _DeviceCategory.CatAbbrev = row["CatAbbreviation"].ToString();
                                // MoveNext relies on Populate_SigCat appending the Category
                                // Abbreviation row directly after Category; reordering those
                                // appends would lock or unlock the wrong row.
                                prop.MoveNext();
                                prop.SetPropertyReadOnly();
                            }
                            else
                            {
                                // A category with no stored abbreviation gets an empty
                                // abbreviation and an editable row so the user can enter one.
                                _DeviceCategory.CatAbbrev = "";
                                prop.MoveNext();
                                _SmartPropertyGrid.EnableProperty(prop, true);
                            }
                        }
                    }
                }

                if ((_FormType == ActivityFormLoad.ParticipationAdd) || (_FormType == ActivityFormLoad.ParticipationEdit))
                {
                    if (Participation_EditCheck())
                        _Save.Enabled = true;
                    else
                        _Save.Enabled = false;
                }

                if ((_FormType == ActivityFormLoad.WorkOrderAdd) || (_FormType == ActivityFormLoad.WorkOrderEdit))
                {
                    // Save is re-evaluated on every change in both work order modes.
                    if (WorkOrder_EditCheck())
                        _Save.Enabled = true;
                    else
                        _Save.Enabled = false;

                    if (field == (int)WorkOrderFields.Status) //"Status"
                    {
                        // Picking Completed stamps today's date into the hidden Completed Date row
                        // and shows it; any other status hides the row again without clearing the
                        // date.
                        if ((StatusWorkOrder)e.PropertyEnum.Property.Value.GetValue() == StatusWorkOrder.Completed)
                        {
                            PropertyEnumerator date = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
                            date.Property.Value.SetValue(DateTime.Today);
                            _SmartPropertyGrid.ShowProperty(date, true);
                        }
                        else
                        {
                            PropertyEnumerator date = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
                            _SmartPropertyGrid.ShowProperty(date, false);
                        }
                    }
                }

                if ((_FormType == ActivityFormLoad.DirectionEdit) || (_FormType == ActivityFormLoad.DefaultDirectionAdd))
                {
                    // ID 99 is the All row added by PopulateDirectionFaces. Switching it to No
                    // clears and unlocks IDs 1 to 8, and Yes sets all of them and makes them
                    // read-only, so the individual rows cannot disagree with All.
                    if (field == 99) //"All"
                    {
                        if (e.PropertyEnum.Property.Value.DisplayString == "No")
                            for (int i = 1; i <= 8; i++)
                            {
                                PropertyEnumerator prop = null;
                                prop = _SmartPropertyGrid.FindProperty(i);
                                prop.Property.Value.SetValue(false);
                                _SmartPropertyGrid.EnableProperty(prop, true);
                            }
                        else
                            for (int i = 1; i <= 8; i++)
                            {
                                PropertyEnumerator prop = _SmartPropertyGrid.FindProperty(i);
                                prop.Property.Value.SetValue(true);
                                prop.SetPropertyReadOnly();
                            }
                    }
                    // Save stays disabled until at least one direction shows Yes.
                    if (DirectionFaces_EditCheck())
                        _Save.Enabled = true;
                    else
                        _Save.Enabled = false;
                }
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        #endregion Event Handlers


        #region Signal Direction Faces

        /// <summary>
        /// Check to see that data as entered passes test of required data before saving.
        /// </summary>
        /// <returns></returns>
        private Boolean DirectionFaces_EditCheck()
        {
            try
            {
                // Direction rows are fetched by IDs 1 to 8, so the direction codes from the lookup
                // and from the stored list must be exactly 1 through 8; a missing row leaves
                // Property null and the resulting exception is wrapped below.
                for (int idx = 1; idx <= 8; idx++)
                {
                    if (_SmartPropertyGrid.FindProperty(idx).Property.Value.DisplayString == "Yes")
                        return true;
                }
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed preparing to save traffic signal direction faces data to the database.", exc);
            }
            return false;
        }

        /// <summary>
        /// This function will populate the SmartPropertyGrid with the values from the database showing which direction faces
        /// are in use.  All checked should be DirFc = 1 in database.  User may change to get new direction faces.
        /// </summary>
        private void PopulateDirectionFaces(Int32 signalID)
        {
            // Builds either an add layout from the direction lookup or an edit layout from the
            // signal's stored list; in both the direction rows sit in a Directions subcategory
            // under the All row, keyed by direction code.
            _SmartPropertyGrid.Clear();
            Int32 activeSides = 0;
            PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory(0, "Direction Signal Faces");

            IEnumerable<DirectionFaces> df = DirectionFaces.GetDirectionFacesList(signalID);
            PropertyEnumerator propEnum;
            // No stored rows means the signal has no faces yet; the add layout lists every lookup
            // code except 0 with No selected.
            if (df.Count() <= 0)
            {
                Text = "Add Direction Faces";
                propEnum = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, 99, "All", typeof(Boolean),
                                                                    false, "Set all directions.");
                propEnum.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                PropertyEnumerator propEnumCategory2 = _SmartPropertyGrid.AppendSubCategory(propEnum, 0, "Directions");

                using (DataTable objDataTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT Code, [Description] FROM dbo.zlkSIGNAL_DirFaces WHERE Code <> 0"))
                {
                    foreach (DataRow objRow in objDataTable.Rows)
                    {
                        String desc = objRow["Description"].ToString();
                        Byte code = (Byte)objRow["Code"];

                        propEnum = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory2, code, desc, typeof(Boolean), false,
                                                                            "Direction the signal faces.  Can be multiple directions.");
                        propEnum.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                    }
                }
            }
            else
            {
                Text = "Edit Direction Faces";
                // All starts as Yes only when the stored list has eight entries. Each direction
                // row takes its value from DirFc, and activeSides counts the true ones.
                if (df.Count() == 8)
                {
                    propEnum = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, 99, "All", typeof(Boolean),
                                                                        true, "Set all directions.");
                    propEnum.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                }
                else
                {
                    propEnum = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, 99, "All", typeof(Boolean),
                                                                        false, "Set all directions.");
                    propEnum.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                }

                PropertyEnumerator propEnumCategory2 = _SmartPropertyGrid.AppendSubCategory(propEnum, 0, "Directions");
                using (DataTable objDataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_DirFaces_ActivityList",
                                                                                                "@SignalID", signalID))
                {
                    foreach (DataRow objRow in objDataTable.Rows)
                    {
                        String desc = objRow["Description"].ToString();
                        Byte code = (Byte)objRow["Code"];
                        Boolean dirfaces = (Boolean)objRow["DirFc"];
                        if (dirfaces)
                            activeSides++;

                        propEnum = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory2, code, desc, typeof(Boolean), dirfaces,
                                                                            "Direction the signal faces.  Can be multiple directions.");
                        propEnum.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                    }
                }
            }

            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            Height = 410;
            Width = 300;

            // With all eight faces active the individual rows are locked, the same state
            // PropertyChanged produces when All is set to Yes.
            if (activeSides == 8)
            {
                for (int i = 1; i <= 8; i++)
                {
                    _SmartPropertyGrid.FindProperty(i).SetPropertyReadOnly();
                }
            }

            // Sets the initial Save state with the same test PropertyChanged applies afterwards.
            if (DirectionFaces_EditCheck())
                _Save.Enabled = true;
            else
                _Save.Enabled = false;
        }

        public void ClearSaveDirection(Int32 signalID)
        {
            try
            {
                // Deleting first means reinserting the checked faces never duplicates rows; if an
                // insert fails partway, the signal keeps only the faces inserted before the
                // failure.
                DeleteDirection(signalID);
                for (int idx = 1; idx <= 8; idx++)
                {
                    if (_SmartPropertyGrid.FindProperty(idx).Property.Value.DisplayString == "Yes")
                        SaveDirection(signalID, idx);
                }
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed saving traffic signal direction faces to the database.", exc);
            }
        }

        /// <summary>
        /// This function erases the direction faces for an existing Signal
        /// </summary>
        /// <param name="signalID"></param>
        public void DeleteDirection(Int32 signalID)
        {
            try
            {
                // Removes all direction faces of the signal in one stored procedure call.
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_DirectionFaces_Delete", "@SignalID", signalID);
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed saving traffic signal direction faces to the database.", exc);
            }
        }

        public void SaveDirection(Int32 signalID, Int32 dirFacesID)
        {
            using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                cn.Open();
                try
                {
                    List<System.Data.IDbDataParameter> outputParms = new List<System.Data.IDbDataParameter>();
                    var idOut = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int);
                    idOut.Direction = ParameterDirection.Output;
                    outputParms.Add(idOut);
                    DALUtils.Procs.ExecuteNonQueryWithOutput(cn, "SIGNAL_DirectionFaces_Insert", outputParms, "@SignalID", signalID, "@DirFaces", dirFacesID);
                    // The output parameter is read after the call returns, once ADO.NET has filled
                    // it.
                    Int32 newID = (Int32)idOut.Value;
                    cn.Close();
                    if (newID < 0)
                        MessageBox.Show(this, "Direction faces not saved",
                                        "Direction Faces Save Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                catch (Exception exc)
                {
                    throw new TrafficSignalOMException("Failed saving traffic signal direction faces to the database.", exc);
                }
            }
        }

        /// <summary>
        /// this function will open a new smart property form populated with NULL data from the SIGNAL_DirFaces table in the database.
        /// The user chooses the directions presented by the signal and saves.
        /// </summary>
        private void PopulateDefaultDirectionNew()
        {
            // Passes -1 as the signal ID; PopulateDirectionFaces picks its add layout whenever no
            // direction rows come back for the ID it receives.
            Text = "Defaults:  Add Direction Faces";
            PopulateDirectionFaces(-1);
        }

        /// <summary>
        /// save direction faces information to global defaults table because it doesn't exist.
        /// </summary>
        private void SaveNewDefaultDirection()
        {
            // Loads the defaults record for the device. Its DirFacesCsvList is extended with newly
            // checked codes and never shortened, so directions already listed stay even when
            // unchecked. Example: list "1,3" with 3 and 5 checked becomes "1,3,5".
            SignalDefault default_sig = new SignalDefault(_DeviceID);

            _DirFacesCsvList = default_sig.DirFacesCsvList;

            for (int i = 1; i <= 8; i++)
            {
                if (_SmartPropertyGrid.FindProperty(i).Property.Value.DisplayString == "Yes")
                {
                    bool found = false;
                    // Compares whole entries after splitting, so a code matches only an entry
                    // equal to it and not one that merely contains its digits.
                    if ((_DirFacesCsvList.Length > 0) && ((_DirFacesCsvList.Split(',').Where(num => num.Equals(i.ToString())).Distinct().Count()) > 0))
                            found = true;
                    if (!found)
                    {
                        if (_DirFacesCsvList.Length == 0)
                            _DirFacesCsvList = i.ToString();
                        else
                            _DirFacesCsvList = _DirFacesCsvList + "," + i.ToString();
                    }
                }
            }
            default_sig.DirFacesCsvList = _DirFacesCsvList;
            default_sig.DeviceID = _DeviceID;

            // Inserts a defaults record when the device has none, otherwise updates only its
            // direction list.
            if (DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT * FROM SIGNAL_Defaults WHERE Device = " + _DeviceID.ToString()) == null)
                default_sig.Save();
            else
                default_sig.UpdateDirFaces();
        }

        #endregion


        #region Lens

        /// <summary>
        /// Check to see that data as entered passes test of required data before saving.
        /// </summary>
        /// <returns></returns>
        private Boolean Lens_EditCheck()
        {
            try
            {
                // A light style whose text is "None" blocks saving; the message is shown here, so
                // the caller only decides whether to close.
                if (_Lens.LightStyle.ToString() == "None")
                {
                    System.Windows.Forms.MessageBox.Show("Light style not selected.", "Select from the list", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed preparing to save traffic signal lens data to the database.", exc);
            }
            return true;
        }

        // this function will populate the form with the properties of the Signal Lens
        private void Populate_Lens()
        {
            _SmartPropertyGrid.Clear();

            if (_Lens != null)
            {
                // Choices exclude the lookup entry with ID 0 and are ordered by ID, so the ID 0
                // entry that PopulateLensNew uses as the starting value is not in the drop-down.
                LightStyleLookupValue[] lsl = Lookups.LightStyleLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();

                PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory(0, "Lens Data");
                
                _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Effective Date", _Lens, "EffectiveDate",
                                                 "Date the signal lens was put into operation");

                _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Light Style", _Lens, "LightStyle",
                                                 "Style of lens for the signal",
                                                 new PropertyValueDisplayedAsAttribute(false, lsl)).Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");

                // Clicking this row raises HyperLinkPropertyClicked, which opens the light style
                // lookup editor and rebuilds this grid.
                _SmartPropertyGrid.AppendHyperLinkProperty(propEnumCategory, 0, "Add/Edit Light Style...",
                                                           "Edit existing or create new light style").Property.Tag = "LightStyle";
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Lens Not Found");
            }

            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.CommentsHeight = 55;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            Height = 240;
            Width = 330;
        }

        /// <summary>
        /// This function will populate the form with data for the specified lensID from the database.
        /// </summary>
        /// <param name="lensID"></param>
        private void PopulateLensExisting(Int32 lensID, Int32 signalID)
        {
            Text = "Edit Lens";
            _Lens = Lens.GetLens(lensID, signalID);
            // BeginEdit lets Cancel roll back through CancelEdit and Save commit through EndEdit.
            _Lens.BeginEdit();
            Populate_Lens();
        }

        /// <summary>
        /// this function creates a new lens with null data from the database and calls the form populate function.
        /// </summary>
        private void PopulateLensNew()
        {
            Text = "Add Lens";
            // Picks the last lookup entry whose ID is 0 as the starting style; e.g. entries with
            // IDs 3, 0, 5 give index 1. If no entry has ID 0, index 0 is used. The lens ID -9
            // marks a lens not yet stored.
            Int32 nullIdx = 0;
            for (int idx = 0; idx < Lookups.LightStyleLookup.Count; idx++)
            {
                if (Lookups.LightStyleLookup[idx].ID == 0)
                    nullIdx = idx;
            }
            _Lens = new Lens(-9, _Signal.ID, Lookups.LightStyleLookup[nullIdx], DateTime.Today); //starting point since combo box doesn't cause a prop change
            Populate_Lens();
        }
        
        /// <summary>
        /// This function will save a newly added lens (one that doesn't yet exist in database)
        /// </summary>
        /// <param name="signalID"></param>
        /// <param name="lensID"></param>
        /// <param name="lensDate"></param>
        public void SaveNewLens(Int32 signalID, Int32 lensID, DateTime lensDate)
        {
            using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                cn.Open();
                try
                {
                    List<System.Data.IDbDataParameter> outputParms = new List<System.Data.IDbDataParameter>();
                    var idOut = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int);
                    idOut.Direction = ParameterDirection.Output;
                    outputParms.Add(idOut);
                    // Stores the lens against the signal with the chosen style and date; the new
                    // row ID comes back in @ID and a negative value only shows a message.
                    DALUtils.Procs.ExecuteNonQueryWithOutput(cn, "SIGNAL_Lens_Insert", outputParms,
                                                             "@SignalID", signalID, "@LightStyle", lensID, "@EffectiveDate", lensDate);
                    Int32 newID = (Int32)idOut.Value;
                    cn.Close();

                    if (newID < 0)
                        MessageBox.Show(this, "Lens not saved",
                                        "Lens Save Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                catch (Exception exc)
                {
                    throw new TrafficSignalOMException("Failed saving traffic signal lens to the database.", exc);
                }
            }
        }

        /// <summary>
        /// this function will populate the form with the properties of the Signal Lens
        /// </summary>
        private void Populate_DefaultLens()
        {
            // Default-lens variant with only the light style row, no date and no lookup link;
            // SaveNewDefaultLens reads only the style ID.
            _SmartPropertyGrid.Clear();

            if (_Lens != null)
            {
                LightStyleLookupValue[] lsl = Lookups.LightStyleLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();

                PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory(0, "Lens Data");

                _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Light Style", _Lens, "LightStyle",
                                                 "Style of lens for the signal",
                                                 new PropertyValueDisplayedAsAttribute(false, lsl)).Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Lens Not Found");
            }

            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.CommentsHeight = 55;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            Height = 210;
            Width = 330;
        }

        /// <summary>
        /// this function creates a new lens with null data from the database and calls the form populate function.
        /// </summary>
        private void PopulateDefaultLensNew()
        {
            Text = "Default:  Add Lens";
            Int32 nullIdx = 0;
            for (int idx = 0; idx < Lookups.LightStyleLookup.Count; idx++)
            {
                if (Lookups.LightStyleLookup[idx].ID == 0)
                    nullIdx = idx;
            }
            // Signal ID -1 is passed because this mode has no signal; the save path reads only the
            // lens's style ID.
            _Lens = new Lens(-9, -1, Lookups.LightStyleLookup[nullIdx], DateTime.Today); //starting point since combo box doesn't cause a prop change
            Populate_DefaultLens();
        }
        
        /// <summary>
        /// save data to new defaults record in lookup table
        /// </summary>
        private void SaveNewDefaultLens()
        {
            // Appends the chosen style ID to the device's LensCsvList unless it is already listed,
            // in which case nothing is written. Example: list "2,5" with style 7 gives "2,5,7";
            // style 5 returns early.
            SignalDefault default_sig = new SignalDefault(_DeviceID);

            _LensCsvList = default_sig.LensCsvList;

            bool found = false;
        
            if ((_LensCsvList.Length > 0) && ((_LensCsvList.Split(',').Where(num => num.Equals(_Lens.LightStyle.ID.ToString())).Distinct().Count()) > 0))
                    found = true;
            if (found)
                return;

            if (_LensCsvList.Length == 0)
                _LensCsvList = _Lens.LightStyle.ID.ToString();
            else
                _LensCsvList = _LensCsvList + "," + _Lens.LightStyle.ID.ToString();
            
            default_sig.LensCsvList = _LensCsvList;

            // Inserts when the device has no defaults record yet, otherwise updates only its lens
            // list.
            if (DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT * FROM SIGNAL_Defaults WHERE Device = " + _DeviceID.ToString()) == null)
                default_sig.Save();
            else
                default_sig.UpdateLens();
        }
        
        #endregion


        #region Inspection

        /// <summary>
        /// Check to see that data as entered passes test of required data before saving.
        /// </summary>
        /// <returns></returns>
        private Boolean Inspection_EditCheck()
        {

            try
            {
                DateTime tempDate;
                // A WorkDate before 1900 is replaced with today directly on _Inspection, so
                // running the check changes the entity.
                if ((!DateTime.TryParse(_Inspection.WorkDate.ToString(), out tempDate)) || (_Inspection.WorkDate.Year < 1900))
                    _Inspection.WorkDate = DateTime.Today;
                // Zero means Populate_Inspection found no activities, so nothing can be marked and
                // saving is refused.
                if (_MaxInspActivities == 0)
                    return false;

                Boolean testedActivities = false;
                // Scans from the highest code down, so after the loop TestType and TestFailed
                // describe the lowest-numbered activity marked Pass or Fail. Example: activities 2
                // Fail and 5 Pass leave TestType 2 with TestFailed true. InspectionMemo is
                // overwritten only where a memo row exists, and IDs without a row, from gaps in
                // the codes, are skipped.
                for (int i = _MaxInspActivities; i > 0; i--)
                {
                    PropertyEnumerator prop = _SmartPropertyGrid.FindProperty(i);
                    if (prop.Property == null)
                        continue;
                    String testResults = prop.Property.Value.GetValue().ToString();
                    if ((testResults.ToUpper() == Insp_PASS) || (testResults.ToUpper() == Insp_FAIL))
                    {
                        testedActivities = true;
                        if (testResults.ToUpper() == Insp_FAIL)
                            _Inspection.TestFailed = true;
                        else
                            _Inspection.TestFailed = false;
                        _Inspection.TestType.ID = i;
                        
                        prop = null;
                        prop = _SmartPropertyGrid.FindProperty(-i);
                        if (prop.Property != null)
                        {
                            _Inspection.InspectionMemo = prop.Property.Value.GetValue().ToString();
                        }
                    }
                }
                if (!testedActivities)
                    return false;
                // An inspector is also required; a null or empty Inspectors value keeps Save
                // disabled.
                if ((_Inspection.Inspectors == null) || (_Inspection.Inspectors.Length == 0))
                    return false;
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed preparing to save Traffic Signal Inspection data to the database.", exc);
            }
            return true;
        }

        private void Populate_Inspection()
        {
            _SmartPropertyGrid.Clear();
            // Inspector names for the drop-down come from the crew list; the N/A, Pass and Fail
            // choices are the same for every activity row.
            List<String> inspector = new CrewList().InspectionCrew;

            List<String> selection = new List<String>();
            selection.Add(Insp_NA);
            selection.Add("Pass");
            selection.Add("Fail");
            // Save starts disabled; for an existing inspection it is enabled below when the loaded
            // data already passes, otherwise PropertyChanged enables it.
            _Save.Enabled = false;

            if (_Inspection != null)
            {
                // -9 is the ID PopulateInspectionNew gives an inspection not yet stored; a new
                // inspection is built from the activity lookup, an existing one from its stored
                // activity list.
                if (_Inspection.ID == -9) //new inspection
                {
                    PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory(0, "Inspection Data");
                    PropertyEnumerator workDate = _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Work Date", _Inspection, "WorkDate",
                                                                                    "Date of the inspection");
                    workDate.Property.BackColor = RequiredFldColor;
                    PropertyEnumerator inspectors = _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Inspector Name", _Inspection, "Inspectors",
                                                                                    "Person(s) performing the inspection", new PropertyValueDisplayedAsAttribute(inspector));
                    // Inspector text is limited to 50 characters and can be typed or picked from
                    // the list through the editlist feel.
                    inspectors.Property.Value.Validator = new PropertyValidatorStringLength(50);
                    inspectors.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
                    inspectors.Property.BackColor = RequiredFldColor;

                    PropertyEnumerator propEnumCategory2 = _SmartPropertyGrid.AppendSubCategory(propEnumCategory, 0, "Activities");
                    using (DataTable objDataTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT Code, [Description] FROM dbo.zlkSIGNAL_Activity WHERE Code <> 0"))
                    {
                        // The highest activity code sets how many properties, by ID, the check and
                        // save loops scan. Activity codes may have gaps.
                        _MaxInspActivities = (Int16)objDataTable.Rows.Cast<DataRow>().Select(r => (Int32)(Byte)r["Code"]).DefaultIfEmpty(0).Max();
                        // Each activity row uses its code as property ID, which is how the checks
                        // and AddMultipleActivities find it again.
                        foreach (DataRow objRow in objDataTable.Rows)
                        {
                            String desc = objRow["Description"].ToString();
                            Byte code = (Byte)objRow["Code"];
                        
                            // New inspections start every activity at N/A, so no memo rows are
                            // created here; PropertyChanged adds a memo under an activity when it
                            // changes to Pass or Fail.
                            String text = Insp_NA;
                            PropertyEnumerator prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory2, code, desc, typeof(String), text,
                                                                                    "Indicates if asset failed inspection",
                                                                                    new PropertyValueDisplayedAsAttribute(false, selection.ToArray()));
                            if (text != Insp_NA)
                            {
                                PropertyEnumerator text2 = _SmartPropertyGrid.AppendManagedProperty(prop, -code, "Memo", typeof(String), "",
                                                                                                    "Any additional information to note for " + desc);
                                _SmartPropertyGrid.ExpandProperty(text2, false);
                                text2.Property.Look = new PropertyMultilineEditLook();
                                text2.Property.HeightMultiplier = 3;
                                text2.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("multilineedit");
                            }
                        }

                        // The link row has ID 0, so the ID scans and the memo handling in
                        // PropertyChanged never treat it as an activity.
                        PropertyEnumerator addActivity = _SmartPropertyGrid.AppendHyperLinkProperty(propEnumCategory2, 0, "Add/Edit Activity...",
                                                                                                    "Edit existing or create new inspection activity");
                        addActivity.Property.Tag = "Insp_Activity";
                    }
                }
                else //existing inspection
                {
                    PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory(0, "Inspection Data");
                    PropertyEnumerator workDate = _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Work Date", _Inspection, "WorkDate",
                                                                                   "Date of the inspection");
                    workDate.Property.BackColor = RequiredFldColor;
                    PropertyEnumerator inspectors = _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Inspector Name", _Inspection, "Inspectors",
                                                                                   "Person(s) performing the inspection", new PropertyValueDisplayedAsAttribute(inspector));
                    inspectors.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
                    inspectors.Property.Value.Validator = new PropertyValidatorStringLength(50);
                    inspectors.Property.BackColor = RequiredFldColor;
                    PropertyEnumerator propEnumCategory2 = _SmartPropertyGrid.AppendSubCategory(propEnumCategory, 0, "Activities");
                    using (DataTable objDataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_Inspection_ActivityList",
                                                                                                    "@InspectionID", _Inspection.ID))
                    {
                        // Same rule as the add branch but taken from the stored list's TestType
                        // column, so only activities present in that list are scanned.
                        _MaxInspActivities = (Int16)objDataTable.Rows.Cast<DataRow>().Select(r => (Int32)(Byte)r["TestType"]).DefaultIfEmpty(0).Max();
                        foreach (DataRow objRow in objDataTable.Rows)
                        {
                            String desc = objRow["Description"].ToString();
                            Byte code = (Byte)objRow["TestType"];
                            // PF holds the stored result shown in the row; any value other than
                            // N/A gets an expanded memo row filled with the stored memo.
                            String pf = objRow["PF"].ToString();
                            String memo = objRow["InspectionMemo"].ToString();

                            PropertyEnumerator prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory2, code, desc, typeof(String), pf,
                                                                                    "Proposed action and pass/fail result",
                                                                                    new PropertyValueDisplayedAsAttribute(false, selection.ToArray()));
                            if (pf != Insp_NA)
                            {
                                PropertyEnumerator text2 = _SmartPropertyGrid.AppendManagedProperty(prop, -code, "Memo", typeof(String), memo,
                                                                                                    "Additional information to note for " + desc);
                                _SmartPropertyGrid.ExpandProperty(text2, true);
                                text2.Property.Look = new PropertyMultilineEditLook();
                                text2.Property.HeightMultiplier = 3;
                                text2.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("multilineedit");
                            }
                        }
                        PropertyEnumerator addActivity = _SmartPropertyGrid.AppendHyperLinkProperty(propEnumCategory2, 0, "Add/Edit Activity...",
                                                                                                    "Edit existing or create new inspection activity");
                        addActivity.Property.Tag = "Insp_Activity";

                        // Only the existing-inspection path checks here, so a loaded record with a
                        // tested activity and an inspector opens with Save enabled.
                        if (Inspection_EditCheck())
                            _Save.Enabled = true;
                    }
                }
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Inspection Not Found for this location");
            }

            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.CommentsHeight = 75;
            _SmartPropertyGrid.AdjustLabelColumn();
            Height = 500;
            Width = 350;
        }

        /// <summary>
        /// This function will populate the form with data for the specified inspectionID from the database.
        /// </summary>
        /// <param name="InspectionID"></param>
        private void PopulateInspectionExisting(Int32 locationID, Int32 InspectionID)
        {
            Text = "Edit Inspection";
            // The location is taken from the stored inspection rather than from the locationID
            // argument, and BeginEdit opens an edit that Save commits through EndEdit.
            _Inspection = Inspection.GetInspection(InspectionID);
            _LocationID = _Inspection.LocationID;
            _Inspection.BeginEdit();
            Populate_Inspection();
        }

        /// <summary>
        /// this function creates a new inspection with null data from the database and calls the form populate function.
        /// </summary>
        private void PopulateInspectionNew(Int32 locationid)
        {
            Text = "Add Inspection";
            _LocationID = locationid;
            // The ID -9 makes Populate_Inspection build the new layout; today's date and an empty
            // inspector string are the starting values.
            _Inspection = new Inspection(-9, _LocationID, DateTime.Today, ""); //starting point since combo box doesn't cause a prop change
            Populate_Inspection();
        }

        /// <summary>
        /// This function will save a newly added inspection (one that doesn't yet exist in database)
        /// </summary>
        private void SaveNewInspection()
        {
            // Inserts the header with the TestType, TestFailed and memo that Inspection_EditCheck
            // copied into _Inspection, so that check must run first, as _Save_Click does. The new
            // ID is then stored on _Inspection and AddMultipleActivities inserts each tested
            // activity under it.
            Int32 newID = 0;
            using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                cn.Open();
                try
                {
                    List<System.Data.IDbDataParameter> outputParms = new List<System.Data.IDbDataParameter>();
                    var idOut = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int);
                    idOut.Direction = ParameterDirection.Output;
                    outputParms.Add(idOut);
                    DALUtils.Procs.ExecuteNonQueryWithOutput(cn, "SIGNAL_Inspection_Insert", outputParms,
                                                             "@LocationID", _LocationID, "@WorkDate", _Inspection.WorkDate, "@Inspectors", _Inspection.Inspectors,
                                                             "@TestType", _Inspection.TestType.ID, "@TestFailed", _Inspection.TestFailed,
                                                             "@InspectionMemo", _Inspection.InspectionMemo);

                    newID = (Int32)idOut.Value;
                    cn.Close();

                    if (newID < 0)
                        MessageBox.Show(this, "Inspection entry not saved",
                                        "Inspection Save Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    _Inspection.ID = newID;
                    AddMultipleActivities();
                }
                catch (Exception exc)
                {
                    throw new TrafficSignalOMException("Failed saving traffic signal inspection to the database.", exc);
                }
            }
        }

        private void AddMultipleActivities()
        {
            try
            {
                // Scans codes 1 to _MaxInspActivities and inserts one activity row per Pass or
                // Fail, with its memo or an empty memo when there is no memo row. Example: rows 1
                // Pass, 2 N/A and 4 Fail produce two inserts, for codes 1 and 4.
                for (Byte i = 1; i <= _MaxInspActivities; i++)
                {
                    PropertyEnumerator prop = _SmartPropertyGrid.FindProperty(i);
                    if (prop.Property == null)
                        continue;
                    String testResults = prop.Property.Value.GetValue().ToString();
                    if ((testResults.ToUpper() == Insp_PASS) || (testResults.ToUpper() == Insp_FAIL))
                    {
                        Boolean testFailed = false;
                        if (testResults.ToUpper() == Insp_FAIL)
                            testFailed = true;
                        Byte testType = i;
                        String memo = "";
                        prop = _SmartPropertyGrid.FindProperty(-i);
                        if (prop.Property != null)
                        {
                            memo = prop.Property.Value.GetValue().ToString();
                        }
                        DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_InspectionActivity_Insert",
                                                       "@InspectionID", _Inspection.ID, "@TestType", testType,
                                                       "@TestFailed", testFailed, "@InspectionMemo", memo);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed preparing to save Traffic Signal Inspection Activities to the database.", exc);
            }
        }
        #endregion


        #region Participation

        /// <summary>
        /// Check to see that data as entered passes test of required data before saving.
        /// This will set some defaults for required fields that exist when the object is created.
        /// </summary>
        /// <returns></returns>
        private Boolean Participation_EditCheck()
        {
            try
            {
                DateTime tempDate;
                // A participation date before 1900 is replaced with today on the entity itself.
                if ((!DateTime.TryParse(_Participation.ParticipationDate.ToString(), out tempDate)) || (_Participation.ParticipationDate.Year < 1900))
                    _Participation.ParticipationDate = DateTime.Today;
                // An empty agency name, or a percent whose text is empty or "0", keeps the record
                // from being saved.
                if (_Participation.ParticipationAgency.ToString().Length == 0)
                    return false;
                if ((_Participation.ParticipationPct.ToString().Length == 0) || (_Participation.ParticipationPct.ToString() == "0"))
                    return false;
                using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                {
                    cn.Open();

                    // Sums the other agencies at this location, excluding this record by ID, then
                    // adds this record's percent. Example: others at 40 and 35 plus this 30 gives
                    // 105, which shows PERCENTGT100 but still returns true; no other rows gives a
                    // null sum, treated as 0. PropertyChanged also calls this check, so the
                    // warning appears on each edit while the total stays above 100.
                    Object total = DALUtils.Inline.GetScalar(cn, "Select Sum(ParticipationPct) as pctTotal from SIGNAL_ParticipationAgency Where LocationID=@locID and ID<>@ID", 
                                                "@locID", _LocationID, "@ID", _Participation.ID);
                    int sum = (total == null || total == DBNull.Value ? 0 : Convert.ToInt32(total)) + _Participation.ParticipationPct;
                    cn.Close();
                    if (sum > 100)
                    {
                        MessageBox.Show(this, PERCENTGT100, "Percent over 100", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed preparing to save Traffic Signal Participation Agency data to the database.", exc);
            }
            return true;
        }


        private void Populate_Participation()
        {
            _SmartPropertyGrid.Clear();
            _Save.Enabled = false;

            if (_Participation != null)
            {
                PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory(0, "Participation Data");

                // Rows are bound to _Participation, so edits land on the entity directly; the
                // percent row edits ParticipationPctString and its validator limits it to 0
                // through 100.
                PropertyEnumerator agency = _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Agency Name", _Participation, "ParticipationAgency",
                                                 "Agency name");
                agency.Property.Value.Validator = new PropertyValidatorStringLength(50);
                agency.Property.BackColor = RequiredFldColor;
                PropertyEnumerator percent = _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Percent", _Participation, "ParticipationPctString",
                                                 "Percent of participation for the agency");
                percent.Property.Value.Validator = new PropertyValidatorMinMaxEx((Byte)0, (Byte)100);
                percent.Property.BackColor = RequiredFldColor;
                _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Participation Date", _Participation, "ParticipationDate",
                                                  "Date the agency participates in the signalization at the intersection").Property.BackColor = RequiredFldColor;
                _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Maintainted By", _Participation, "MaintBy",
                                                        "Is agency responsible for maintenance?").Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                _SmartPropertyGrid.AppendProperty(propEnumCategory, 0, "Memo", _Participation, "ParticipationMemo",
                                                  "Any additional information to note");

                // Enables Save at once when the loaded or starting values already pass.
                if (Participation_EditCheck())
                    _Save.Enabled = true;
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Participation Agency Not Found for this intersection");
            }

            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            Height = 295;
            Width = 330;
        }

        /// <summary>
        /// This function will populate the form with data for the specified participationID from the database.
        /// </summary>
        /// <param name="participationID"></param>
        private void PopulateParticipationExisting(Int32 participationID)
        {
            Text = "Edit Participation Agency";
            // The location comes from the stored participation and feeds the percent total;
            // BeginEdit pairs with EndEdit in _Save_Click.
            _Participation = Participation.GetParticipation(participationID);
            _LocationID = _Participation.LocationID;
            _Participation.BeginEdit();
            Populate_Participation();
        }

        /// <summary>
        /// this function creates a new participation with null data from the database and calls the form populate function.
        /// </summary>
        private void PopulateParticipationNew(Int32 locationid)
        {
            Text = "Add Participation Agency";
            _LocationID = locationid;
            // New record with ID -9, an empty agency and 0 percent; those values fail
            // Participation_EditCheck until the user fills them.
            _Participation = new Participation(-9, _LocationID, "", (Byte)0, DateTime.Today, false, ""); //starting point since combo box doesn't cause a prop change
            Populate_Participation();
        }

        /// <summary>
        /// This function will save a newly added participation (one that doesn't yet exist in database)
        /// </summary>
        private void SaveNewParticipation()
        {
            using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                cn.Open();
                try
                {
                    List<System.Data.IDbDataParameter> outputParms = new List<System.Data.IDbDataParameter>();
                    var idOut = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int);
                    idOut.Direction = ParameterDirection.Output;
                    outputParms.Add(idOut);
                    // Inserts the participation for _LocationID; the new ID comes back through @ID
                    // and a negative value only shows a message.
                    DALUtils.Procs.ExecuteNonQueryWithOutput(cn, "SIGNAL_Participation_Insert", outputParms,
                                                             "@LocationID", _LocationID, "@ParticipationAgency", _Participation.ParticipationAgency,
                                                             "@ParticipationPercent", _Participation.ParticipationPct, "@ParticipationDate", _Participation.ParticipationDate,
                                                             "@MaintBy", _Participation.MaintBy, "@ParticipationMemo", _Participation.ParticipationMemo);
                    Int32 newID = (Int32)idOut.Value;
                    cn.Close();

                    if (newID < 0)
                        MessageBox.Show(this, "Participation entry not saved",
                                        "Participation Save Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                catch (Exception exc)
                {
                    throw new TrafficSignalOMException("Failed saving traffic signal participation to the database.", exc);
                }
            }
        }
        #endregion


        #region Convert Assets

        private List<String> LoadPoleList(Byte Pole2Exception)
        {
            List<String> list = new List<String>();
            using (DataTable objDataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_GetAssetHierarchyList",
                                                                        "@AssetName", "Pole", "@LocationID", _Signal.LocationID, "@Exception", Pole2Exception))
            {
                foreach (DataRow objRow in objDataTable.Rows)
                {
                    String pole = objRow["asset"].ToString();
                    list.Add(pole);
                }
            }

            // NOPOLE is added last, so the first pole from the database becomes the row's starting
            // value in PopulatePoleAssignment.
            list.Add(NOPOLE);
            return list;

        }

        private void PopulatePoleAssignment(Byte exception)
        {
            List<String> poles = new List<String>();
            poles = LoadPoleList(exception);

            // Exception 0 is the first-pole mode and any other value the second-pole mode, as
            // passed by the constructor.
            if (exception == 0)
            {
                Text = "Add/Remove Signal from a Pole";
            }
            else
            {
                Text = "Add Second Pole";
            }

            PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory(0, "Pole Assignment");
            _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, 1, "Pole Number", typeof(String), poles[0], "",
                                                    new PropertyValueDisplayedAsAttribute(false, poles.ToArray()));

            Height = 180;
            Width = 400;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            // Moves the selection from the root category to the Pole Number row;
            // SavePoleAssignment, SavePoleTwo and the Unassigned Signals button read the value
            // through SelectedPropertyEnumerator, so this positioning must stay.
            _SmartPropertyGrid.SelectedPropertyEnumerator.MoveFirst();
            _SmartPropertyGrid.SelectedPropertyEnumerator.MoveNext();
        }

        /// <summary>
        /// When user edits the selected signal and clicks save, for a primary pole, the hierarchy in the SIGNAL_Heirarchy table needs updated
        /// with the new pole assignment or it won't show back to the user when requeried.
        /// </summary>
        /// <returns></returns>
        private Boolean SavePoleAssignment()
        {
            try
            {
                Byte pole = 0;

                // Reads the value of the selected row, which PopulatePoleAssignment placed on Pole
                // Number.
                String polename = _SmartPropertyGrid.SelectedPropertyEnumerator.Property.Value.DisplayString.ToString();
                // Any text without "pole" in it, ignoring case, is rejected and the form stays
                // open.
                if (!(polename.ToLower().Contains("pole")))
                {
                    MessageBox.Show(this, "Invalid Pole Assignment Value", "Invalid",
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                // For span-category signals both pole fields are cleared; for other signals
                // Hierarchy becomes 250. The span test reads the first four characters of
                // CategoryDescr, so a description shorter than four characters throws and is
                // rethrown by the catch below.
                if (polename == NOPOLE)
                {
                    if (_Signal.CategoryDescr.Substring(0, 4).ToLower() == "span")
                    {
                        _Signal.Pole1 = 0;
                        _Signal.Pole2 = 0;
                    }
                    else
                    {
                        _Signal.Hierarchy = 250;
                    }
                }
                else
                {
                    // The pole number starts at index 5: a six-character name like "Pole 7" yields
                    // 7, and a longer one like "Pole 12" yields the two characters 12. A failed
                    // parse leaves pole at 0.
                    if (polename.Length == 6)
                        Byte.TryParse(polename.Substring(5, 1), out pole);
                    else
                        Byte.TryParse(polename.Substring(5, 2), out pole);
                    // A pole of 0 sets Hierarchy to 250 even for span-category signals, whose
                    // Pole1 then stays unchanged.
                    if (pole != 0)
                    {
                        if (_Signal.CategoryDescr.Substring(0, 4).ToLower() == "span")
                        {
                            _Signal.Pole1 = pole;
                        }
                        else
                        { 
                            _Signal.Hierarchy = pole;
                        }
                    }
                    else
                    {
                        _Signal.Hierarchy = 250;
                    }
                }

                // Span-category signals update pole slot 1, and slot 2 as well when No Pole was
                // chosen, with Pole1 by then 0; other signals write only their Hierarchy.
                if (_Signal.CategoryDescr.Substring(0, 4).ToLower() == "span")
                {
                    using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                    {
                        cn.Open();

                        DALUtils.Procs.ExecuteNonQuery(cn, "SIGNAL_Pole_Update", "@SignalID", _Signal.ID, "@PoleNumber", 1, "@Pole", _Signal.Pole1);
                        if (polename == NOPOLE)
                        {
                            DALUtils.Procs.ExecuteNonQuery(cn, "SIGNAL_Pole_Update", "@SignalID", _Signal.ID, "@PoleNumber", 2, "@Pole", _Signal.Pole1);
                        }

                        cn.Close();
                    }
                }
                else
                {
                    using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                    {
                        cn.Open();

                        DALUtils.Procs.ExecuteNonQuery(cn, "SIGNAL_Heirarchy_Update", "@SignalID", _Signal.ID, "@Hierarchy", _Signal.Hierarchy);

                        cn.Close();
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed saving traffic signal pole assignment to the database.", exc);
            }
        }

        /// <summary>
        /// When user edits the selected signal and clicks save, for a secondary pole, the new pole gets updated with a SIGNAL_Pole_Update
        /// but there is no hierarchy change.
        /// </summary>
        /// <returns></returns>
        private Boolean SavePoleTwo()
        {
            try
            {
                // Same name check and parsing as SavePoleAssignment, but the result always goes to
                // pole slot 2 and Hierarchy is left alone; No Pole writes 0.
                String polename = _SmartPropertyGrid.SelectedPropertyEnumerator.Property.Value.DisplayString.ToString();
                if (!(polename.ToLower().Contains("pole")))
                {
                    MessageBox.Show(this, "Invalid Pole Assignment Value", "Invalid",
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                if (polename == NOPOLE)
                {
                    _Signal.Pole2 = 0;
                }
                else
                {
                    Byte pole = 0;

                    if (polename.Length == 6)
                        Byte.TryParse(polename.Substring(5, 1), out pole);
                    else
                        Byte.TryParse(polename.Substring(5, 2), out pole);
                    _Signal.Pole2 = pole;
                }

                using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                {
                    cn.Open();

                    DALUtils.Procs.ExecuteNonQuery(cn, "SIGNAL_Pole_Update", "@SignalID", _Signal.ID, "@PoleNumber", 2, "@Pole", _Signal.Pole2);

                    cn.Close();
                }

                return true;
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed saving traffic signal pole assignment to the database.", exc);
            }
        }
        #endregion


        #region Device/Category

        /// <summary>
        /// Check to see that data as entered passes test of required data before saving.
        /// </summary>
        /// <returns></returns>
        private Boolean SigCat_EditCheck()
        {
            try
            {
                // Checks run in order and stop at the first failure: empty signal or category, a
                // signal named "undefined" in any case, then a duplicate signal and category pair
                // under another code; a missing abbreviation only warns.
                if ((_DeviceCategory.Device.ToString().Length == 0) || (_DeviceCategory.Category.ToString().Length == 0))
                {
                    System.Windows.Forms.MessageBox.Show(this, SIGNALNAME, "Add Signal and Category", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (_DeviceCategory.Device.ToString().ToLower() == "undefined")
                {
                    System.Windows.Forms.MessageBox.Show(this, UNDSIG, "Undefined Signal", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                {
                    cn.Open();

                    // Compares both descriptions lowercased and excludes the record's own code, so
                    // editing a device without renaming it does not count itself as a duplicate; a
                    // new device carries code -9.
                    Object count = DALUtils.Inline.GetScalar(cn, "Select count(*) from zlkSIGNAL_Device Where Code <> @Code and lower(DevDescription)=@dev and lower(CatDescription)=@cat", 
                                                                "@code", _DeviceCategory.DeviceID, "@dev", _DeviceCategory.Device.ToLower().ToString(), "@cat", _DeviceCategory.Category.ToLower().ToString());
                    int cnt = (count == null || count == DBNull.Value ? 0 : Convert.ToInt32(count));
                    cn.Close();
                    if (cnt > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(this, DUPLSIG, "Duplicate", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }

                // Empty abbreviations show NOABBREV but do not stop the save.
                if ((_DeviceCategory.DevAbbrev.ToString().Length == 0) || (_DeviceCategory.CatAbbrev.ToString().Length == 0))
                {
                    System.Windows.Forms.MessageBox.Show(this, NOABBREV, "No Abbreviation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed preparing to save traffic signal and category definition to the database.", exc);
            }
            return true;
        }

        /// <summary>
        /// this function will populate the form with the properties of a signal and its category
        /// </summary>
        private void Populate_SigCat()
        {
            _SmartPropertyGrid.Clear();

            if (_DeviceCategory != null)
            {
                PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory(0, "Signal and Category");

                // Rows use CategoryFields IDs so PropertyChanged can recognise the Category row
                // and step to the abbreviation row that follows it.
                PropertyEnumerator prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, (int)CategoryFields.DeviceDescr, "Signal", _DeviceCategory, "Device",
                                                 "Description of the signal");
                prop.Property.Value.Validator = new PropertyValidatorStringLength(50);
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, (int)CategoryFields.DeviceAbbrev, "Signal Abbreviation", _DeviceCategory, "DevAbbrev",
                                                 "Shortened name for the signal");
                prop.Property.Value.Validator = new PropertyValidatorStringLength(25);

                // Category is created from the database for all Categories except UNDEFINED
                DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT distinct CatDescription FROM zlkSIGNAL_Device Where CatDescription<>'Undefined' ORDER BY CatDescription");
                // Category choices are every distinct description except Undefined, sorted; the
                // editlist feel also lets the user type a new one.
                List<String> cat = new List<String>();

                foreach (DataRow dr in dt.Rows)
                    cat.Add(dr["CatDescription"].ToString());

                Object[] categories = cat.ToArray();
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, (int)CategoryFields.CategoryDescr, "Category", _DeviceCategory, "Category",
                                                 "Category of the signal", new PropertyValueDisplayedAsAttribute(false, categories));
                prop.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");

                // When an abbreviation is stored for the current category it is copied in and the
                // abbreviation row is made read-only, the same state PropertyChanged sets after a
                // category change.
                Boolean exists = false;
                //Populate the Category Abbev dynamically if it exists
                DataRow dcRow = DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT CatAbbreviation FROM zlkSIGNAL_Device Where CatDescription = @cat", "@cat", _DeviceCategory.Category);
                
                if (dcRow != null)
                {
                    _DeviceCategory.CatAbbrev = dcRow["CatAbbreviation"].ToString();
                    exists = true;
                }
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, (int)CategoryFields.CategoryAbbrev, "Category Abbreviation", _DeviceCategory, "CatAbbrev",
                                                 "Shortened name for the category");
                prop.Property.Value.Validator = new PropertyValidatorStringLength(25);
                if(exists)
                    prop.SetPropertyReadOnly();
                // The three Yes/No rows are bound to the flags that SaveNewSigCat sends with the
                // device.
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, (int)CategoryFields.LensApplies, "Lens Applies", _DeviceCategory, "LensApplies", 
                                                    "Yes if a lens applies to this type of signal");
                prop.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");

                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, (int)CategoryFields.DirectionApplies, "Direction Faces Applies", _DeviceCategory, "DirFacesApplies", 
                                                    "Yes if direction faces applies to this type of signal");
                prop.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");

                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, (int)CategoryFields.TimingApplies, "Timing Applies", _DeviceCategory, "TimingApplies", 
                                                    "Yes if timing applies to this type of signal");
                prop.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");

            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Signal Type Not Found");
            }

            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.CommentsHeight = 60;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            Height = 325;
            Width = 505;
        }

        /// <summary>
        /// This function will populate the form with data for the specified deviceID from the database.
        /// </summary>
        /// <param name="deviceID"></param>
        private void PopulateSigCatExisting(Int16 deviceID)
        {
            Text = "Edit Signal";
            // No BeginEdit here; the DeviceEdit save calls Save on this object directly.
            _DeviceCategory = DeviceCategory.GetDevice(deviceID);
            Populate_SigCat();
        }

        /// <summary>
        /// this function creates a new device_category with null data from the database and calls the form populate function.
        /// </summary>
        private void PopulateDeviceNew()
        {
            Text = "Add a Signal";
            // ID -9 with empty strings and false flags; SigCat_EditCheck refuses it until signal
            // and category are filled.
            _DeviceCategory = new DeviceCategory((Int16)(-9), "", "", "", "", false, false, false); //starting point since combo box doesn't cause a prop change
            Populate_SigCat();
        }

        /// <summary>
        /// This function will save a newly added device/category (one that doesn't yet exist in database)
        /// </summary>
        private void SaveNewSigCat()
        {
            Int16 newID = 0;
            using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                cn.Open();
                try
                {
                    List<System.Data.IDbDataParameter> outputParms = new List<System.Data.IDbDataParameter>();
                    // The device ID is a SmallInt, so the output parameter and the cast use Int16;
                    // the new code is stored on _DeviceCategory before the sign test, and a
                    // negative value shows a message.
                    var idOut = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.SmallInt);
                    idOut.Direction = ParameterDirection.Output;
                    outputParms.Add(idOut);
                    DALUtils.Procs.ExecuteNonQueryWithOutput(cn, "zlkSIGNAL_Device_Insert", outputParms,
                                                             "@Device", _DeviceCategory.Device, "@Category", _DeviceCategory.Category,
                                                             "@DevAbbrev", _DeviceCategory.DevAbbrev, "@CatAbbrev", _DeviceCategory.CatAbbrev,
                                                             "@DirFaces", _DeviceCategory.DirFacesApplies, "@Lens", _DeviceCategory.LensApplies,
                                                             "@Timing", _DeviceCategory.TimingApplies);

                    newID = (Int16)idOut.Value;
                    _DeviceCategory.DeviceID = newID;
                    cn.Close();

                    if (newID < 0)
                        MessageBox.Show(this, "Signal and category data not saved",
                                        "Signal Definition Save Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                catch (Exception exc)
                {
                    throw new TrafficSignalOMException("Failed saving traffic signal and category definition to the database.", exc);
                }
            }
        }
        #endregion Device Category


        #region Span Assignment

        private List<String> LoadSpanList()
        {
            List<String> list = new List<String>();
            using (DataTable objDataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SIGNAL_GetAssetHierarchyList",
                                                                        "@AssetName", "Span", "@LocationID", _Signal.LocationID, "@Exception", 0))
            {
                foreach (DataRow objRow in objDataTable.Rows)
                {
                    String span = objRow["asset"].ToString();
                    list.Add(span);
                }
            }

            list.Add(NOSPAN);
            return list;

        }

        private void PopulateSpanAssignment()
        {
            Text = "Add/Remove Signal from a Span";

            List<String> spans = new List<String>();
            spans = LoadSpanList();

            PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory(0, "Span Assignment");
            _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, 1, "Span Number", typeof(String), spans[0], "",
                                                    new PropertyValueDisplayedAsAttribute(false, spans.ToArray()));

            Height = 180;
            Width = 400;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            // Selection moves to the Span Number row because SaveSpanAssignment and the Unassigned
            // Signals button read that row through SelectedPropertyEnumerator.
            _SmartPropertyGrid.SelectedPropertyEnumerator.MoveFirst();
            _SmartPropertyGrid.SelectedPropertyEnumerator.MoveNext();
        }

        /// <summary>
        /// When user edits the selected signal and clicks save, for a span, the hierarchy in the SIGNAL_Heirarchy table needs updated
        /// with the new span assignment or it won't show back to the user when requeried.
        /// </summary>
        /// <returns></returns>
        private Boolean SaveSpanAssignment()
        {
            try
            {
                String spanname = _SmartPropertyGrid.SelectedPropertyEnumerator.Property.Value.DisplayString.ToString();
                if (!(spanname.ToLower().Contains("span")))
                {
                    MessageBox.Show(this, "Invalid Span Assignment Value", "Invalid",
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                // No Span, an unparsable number or 0 all set Hierarchy to 250; span n sets 100 + n
                // with the same index-5 parsing as the pole methods, e.g. "Span 4" gives 104 and
                // "Span 12" gives 112.
                if (spanname == NOSPAN)
                {
                    _Signal.Hierarchy = 250;
                }
                else
                {
                    Byte span = 0;

                    if (spanname.Length == 6)
                        Byte.TryParse(spanname.Substring(5, 1), out span);
                    else
                        Byte.TryParse(spanname.Substring(5, 2), out span);
                    if (span != 0)
                        _Signal.Hierarchy = Byte.Parse((100 + span).ToString());
                    else
                        _Signal.Hierarchy = 250;
                }

                using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                {
                    cn.Open();

                    // Only the Hierarchy is written for spans; no pole slot is updated.
                    DALUtils.Procs.ExecuteNonQuery(cn, "SIGNAL_Heirarchy_Update", "@SignalID", _Signal.ID, "@Hierarchy", _Signal.Hierarchy);

                    cn.Close();
                }

                return true;
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed saving traffic signal span assignment to the database.", exc);
            }
        }

        #endregion Span Assignment


        #region Work Order

        /// <summary>
        /// Check to see that data as entered passes test of required data before saving.
        /// This does not set defaults for required fields that are part of the object.
        /// Entered Date is assumed to be set to today.
        /// </summary>
        /// <returns></returns>
        private Boolean WorkOrder_EditCheck()
        {
            DateTime tempDate;
            try
            {
                // Edit mode reads most values from _WorkOrder, which the bound rows update; add
                // mode reads every value back from the managed rows by WorkOrderFields ID, since
                // no entity exists yet.
                if (_FormType == ActivityFormLoad.WorkOrderEdit)
                {
                    // An entered date before 1900 is replaced with today on the entity.
                    if ((!DateTime.TryParse(_WorkOrder.DateEntered.ToString(), out tempDate)) || (_WorkOrder.DateEntered.Year < 1900))
                        _WorkOrder.DateEntered = DateTime.Today;
                    if (_WorkOrder.UserWorkOrderID.ToString().Length == 0)
                        return false;
                    if (_WorkOrder.AuthorizedBy.ToString().Length == 0)
                        return false;
                    PropertyEnumerator prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AppliesToLoc);
                    // The location activity defaults to the lookup entry with ID 0 when no
                    // Location row exists; the record is rejected when that activity is 0 and the
                    // Signals row reads "None" at the same time.
                    ActivityLookupValue wl = Lookups.ActivityLookup.GetByID(0);
                    if (prop.Property != null)
                    {
                        wl = (ActivityLookupValue)prop.Property.Value.GetValue();
                    }
                    prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AppliesToSignals);
                    // Several signal rows can share the AppliesToSignals ID, so this reads
                    // whichever one FindProperty returns; the "None" row exists only when no
                    // signal assets are stored.
                    String ws = prop.Property.Value.GetValue().ToString();
                    if ((wl.ID == 0) && (ws == "None"))
                        return false;
                }
                else if (_FormType == ActivityFormLoad.WorkOrderAdd)
                {
                    // Entered Date before 1900 is reset to today in the grid row itself, since the
                    // add form has no entity to hold it.
                    PropertyEnumerator prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.EnteredDate);
                    if (prop.Property != null)
                    { 
                        DateTime eDate = (DateTime)prop.Property.Value.GetValue();
                        if ((!DateTime.TryParse(eDate.ToString(), out tempDate)) || (eDate.Year < 1900))
                        {
                            eDate = DateTime.Today;
                            prop.Property.Value.SetValue(eDate);
                        }
                    }
                    else
                        return false;
                    prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AppliesToLoc);
                    ActivityLookupValue wl = Lookups.ActivityLookup.GetByID(0);
                    if (prop.Property != null)
                    {
                        wl = (ActivityLookupValue)prop.Property.Value.GetValue();
                    }
                    prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AppliesToSignals);
                    String ws = (String)prop.Property.Value.GetValue();
                    if ((wl.ID == 0) && (ws == "None"))
                        return false;
                    // Work order ID and Authorized By must be non-empty in both modes.
                    prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.UserWorkOrderID);
                    if (prop != null)
                    {
                        if (((String)prop.Property.Value.GetValue()).Length == 0)
                            return false;
                    }
                    else
                        return false;
                    prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AuthorizedBy);
                    if (prop != null)
                    {
                        if (((String)prop.Property.Value.GetValue()).Length == 0)
                            return false;
                    }
                    else
                        return false;
                }
            }
            catch (Exception exc)
            {
                throw new TrafficSignalOMException("Failed preparing to save Traffic Signal Work Order data to the database.", exc);
            }
            return true;
        }

        /// <summary>
        /// This is the edit options meaning that a work order exists and a location exists.  User is re-editing
        /// so WO Info is displayed and WOAssets are displayed.
        /// </summary>
        /// <param name="locationID"></param>
        /// <param name="WOID"></param>
        private void PopulateWorkOrderExisting(int locationID, int WOID)
        {
            // Rebuilds from the database each time, including after the asset selection dialog;
            // BeginEdit on the newly loaded object lets a later Save commit with EndEdit.
            _SmartPropertyGrid.Clear();
            Text = "Edit Work Order";
            _Save.Enabled = false;
            _WorkOrder = null;
            // The root category and several rows take _WorkOrder.ID as their property ID; only
            // rows read back by ID elsewhere (work order ID, status, completed date and the two
            // Applies To rows) use WorkOrderFields values.
            _WorkOrder = WorkOrder.GetWorkOrder(WOID, locationID);
            _WorkOrder.BeginEdit();
         

            if ((object)_WorkOrder != null)
            {
                PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory(_WorkOrder.ID, "Work Order Information");

                PropertyEnumerator prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, (int)WorkOrderFields.UserWorkOrderID, "Work Order ID", _WorkOrder, "UserWorkOrderID", WO_1);
                prop.Property.BackColor = RequiredFldColor;
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, _WorkOrder.ID, "Entered Date", _WorkOrder, "DateEntered", WO_2);
                prop.Property.BackColor = RequiredFldColor;
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, (int)WorkOrderFields.Status, "Status", _WorkOrder, "Status", WO_3);
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, (int)WorkOrderFields.CompletedDate, "Completed Date", _WorkOrder, "DateCompleted", WO_4);
                // Completed Date is hidden unless the stored status is Completed; PropertyChanged
                // shows or hides it as the status changes.
                if (_WorkOrder.Status != StatusWorkOrder.Completed)
                    _SmartPropertyGrid.ShowProperty(prop, false);
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, _WorkOrder.ID, "Priority", _WorkOrder, "Priority", WO_8);
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, _WorkOrder.ID, "Assigned To", _WorkOrder, "AssignedTo", WO_10);
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, _WorkOrder.ID, "Authorized By", _WorkOrder, "AuthorizedBy", WO_9);
                prop.Property.BackColor = RequiredFldColor;
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, _WorkOrder.ID, "Short Desc.", _WorkOrder, "DescriptionShort", WO_7);
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, _WorkOrder.ID, "Work Details", _WorkOrder, "Description", WO_11);
                prop.Property.Look = new PropertyMultilineEditLook();
                prop.Property.HeightMultiplier = 3;
                prop = _SmartPropertyGrid.AppendProperty(propEnumCategory, _WorkOrder.ID, "Worker Comments", _WorkOrder, "Comments", WO_12);
                prop.Property.Look = new PropertyMultilineEditLook();
                prop.Property.HeightMultiplier = 3;

                //embedded list contains SIGNAL_Activity mixed with Signal.  each will be handled differently as in SIGNAL_DirFaces
                PropertyEnumerator woAssetsCategory = _SmartPropertyGrid.AppendRootCategory((int)WorkOrderFields.AppliesTo, "Work Order Applies To: (Asset/Activity)");
                // Assets with SignalID 0 hold the location activity and become the Location row;
                // every other SignalID becomes a signal row in the second loop. Without a location
                // asset a Location row at activity 0 is added, so WorkOrder_EditCheck and
                // SaveWorkOrderAssets always find one.
                Boolean doSignal = false;
                //WO Location
                foreach (WorkOrderAsset wa in _WorkOrder.WorkOrderAssets) //WorkOrderAssets should be loaded with call to GetWorkOrder
                {
                    if (wa.SignalID == 0)
                    {
                        Int32 locActivity = wa.Activity.ID;
                        prop = _SmartPropertyGrid.AppendManagedProperty(woAssetsCategory, (int)WorkOrderFields.AppliesToLoc, "Location", typeof(ActivityLookupValue),
                                                                        Lookups.ActivityLookup.GetByID(locActivity), WO_5,
                                                                        new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
                        prop.Property.BackColor = RequiredFldColor;
                        doSignal = true;
                    }
                }
                if (!doSignal) //new addition to the Work Order
                {
                    prop = _SmartPropertyGrid.AppendManagedProperty(woAssetsCategory, (int)WorkOrderFields.AppliesToLoc, "Location", typeof(ActivityLookupValue),
                                                                    Lookups.ActivityLookup.GetByID(0), WO_5,
                                                                    new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
                    prop.Property.BackColor = RequiredFldColor;
                }
                    
                //WO Signals
                Boolean doLocation = false;
                foreach (WorkOrderAsset wa in _WorkOrder.WorkOrderAssets)
                {
                    if (wa.SignalID != 0)
                    {
                        doLocation = true;
                        Int32 sigActivity = wa.Activity.ID;
                        // Each stored signal gets a button row labelled with its description and
                        // showing its activity; all share the AppliesToSignals ID and Tag, so a
                        // click on any of them opens the asset selection.
                        prop = _SmartPropertyGrid.AppendManagedProperty(woAssetsCategory, (int)WorkOrderFields.AppliesToSignals, wa.SignalDescr, typeof(ActivityLookupValue),
                                                                        Lookups.ActivityLookup.GetByID(sigActivity), WO_6,
                                                                        new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
                        prop.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                        prop.Property.BackColor = RequiredFldColor;
                        prop.Property.Tag = "WO_signals";
                    }
                }
                // With no stored signals a single "Signals" row reading "None" stands in, which
                // WorkOrder_EditCheck treats as no signals.
                if (!doLocation)
                {
                    prop = _SmartPropertyGrid.AppendManagedProperty(woAssetsCategory, (int)WorkOrderFields.AppliesToSignals, "Signals", typeof(String),
                                                                    "None", WO_6);
                    prop.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                    prop.Property.BackColor = RequiredFldColor;
                    prop.Property.Tag = "WO_signals";
                }
                
                if (WorkOrder_EditCheck())
                    _Save.Enabled = true;
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Work Order Not Found");
            }

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.CommentsHeight = 75;
            Height = 580;
            Width = 460;
        }

        /// <summary>
        /// Add layout built only from managed rows keyed by WorkOrderFields; SaveNewWorkOrder later
        /// reads each row back by those IDs, so every ID it reads must be appended here.
        /// </summary>
        private void PopulateWorkOrderNew()
        {
            _SmartPropertyGrid.Clear();
            Text = "Add Work Order";
            _Save.Enabled = false; //we need entries to make this data

            PropertyEnumerator propEnumCategory = _SmartPropertyGrid.AppendRootCategory((int)WorkOrderFields.WorkOrderInformation, "Work Order Information");

            PropertyEnumerator prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, (int)WorkOrderFields.UserWorkOrderID, "Work Order ID", 
                                                                                typeof(String), "", WO_1);
            prop.Property.BackColor = RequiredFldColor;
            prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, (int)WorkOrderFields.EnteredDate, "Entered Date", 
                                                                typeof(DateTime), DateTime.Today, WO_2);
            prop.Property.BackColor = RequiredFldColor;
            prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, (int)WorkOrderFields.Status, "Status", 
                                                                typeof(StatusWorkOrder), default(StatusWorkOrder), WO_3);
            // Starting completed date kept in the hidden row until PropertyChanged sets today on
            // Completed; day and month are both 01, so day-first and month-first cultures parse it
            // the same way.
            DateTime tempTime = DateTime.Parse("01/01/1900 00:00:00");
            prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, (int)WorkOrderFields.CompletedDate, "Completed Date", 
                                                                typeof(DateTime), tempTime, WO_4);
            _SmartPropertyGrid.ShowProperty(prop, false);
            prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, (int)WorkOrderFields.Priority, "Priority", 
                                                                typeof(PriorityWorkOrder), default(PriorityWorkOrder), WO_8);
            prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, (int)WorkOrderFields.AssignedTo, "Assigned To", 
                                                                typeof(String), "", WO_10);
            prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, (int)WorkOrderFields.AuthorizedBy, "Authorized By", 
                                                                typeof(String), "", WO_9);
            prop.Property.BackColor = RequiredFldColor;
            prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, (int)WorkOrderFields.ShortDesc, "Short Desc.", 
                                                                typeof(String), "", WO_7);
            // The text rows get the text box editor and a triple-height multiline look for longer
            // entries.
            prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, (int)WorkOrderFields.WorkDetails, "Work Details", typeof(String), "", 
                                                                WO_11, new EditorAttribute(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            prop.Property.Look = new PropertyMultilineEditLook();
            prop.Property.HeightMultiplier = 3;
            prop = _SmartPropertyGrid.AppendManagedProperty(propEnumCategory, (int)WorkOrderFields.Comments, "Worker Comments", 
                                                                typeof(String), "", WO_12, new EditorAttribute(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            prop.Property.Look = new PropertyMultilineEditLook();
            prop.Property.HeightMultiplier = 3;

            //embedded list contains SIGNAL_Activity mixed with Signal.  each will be handled differently as in SIGNAL_DirFaces
            PropertyEnumerator woAssetsCategory = _SmartPropertyGrid.AppendRootCategory((int)WorkOrderFields.AppliesTo, "Work Order Applies To: (Asset/Activity)");
            // The Applies To rows match the edit layout's empty state: a Location row at activity
            // 0 and one "Signals" button row reading "None".
            prop = _SmartPropertyGrid.AppendManagedProperty(woAssetsCategory, (int)WorkOrderFields.AppliesToLoc, "Location", typeof(ActivityLookupValue),
                                                            Lookups.ActivityLookup.GetByID(0), WO_5, 
                                                            new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
            prop.Property.BackColor = RequiredFldColor;
            prop = _SmartPropertyGrid.AppendManagedProperty(woAssetsCategory, (int)WorkOrderFields.AppliesToSignals, "Signals", typeof(String),
                                                                "None", WO_6);
            prop.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
            prop.Property.BackColor = RequiredFldColor;
            prop.Property.Tag = "WO_signals";

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.CommentsHeight = 75;
            Height = 580;
            Width = 360;
        }

        /// <summary>
        /// The Work Order object has to be created to add Work Order Assets.  Currently Work Order Assets can only be a
        /// location or a device so there are only two.
        /// </summary>
        /// <param name="addingAssets">Work Order exists and a location exists so use true here to add WO Assets</param>
        private void SaveNewWorkOrder(Boolean addingAssets)
        {
            // The edit check runs only on the plain Save path; the Signals button path calls this
            // with addingAssets true after checking only the work order ID.
            if ((!addingAssets) && (!WorkOrder_EditCheck()))
                return;

            // Every value is read from the managed rows by WorkOrderFields ID; a missing row
            // leaves Property null and throws before anything is inserted.
            String userWorkOrderID = (String)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.UserWorkOrderID).Property.Value.GetValue();
            String workReason = (String)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.ShortDesc).Property.Value.GetValue();
            String assignedTo = (String)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.AssignedTo).Property.Value.GetValue();
            String authorizedBy = (String)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.AuthorizedBy).Property.Value.GetValue();
            String comments = (String)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.Comments).Property.Value.GetValue();
            String description = (String)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.WorkDetails).Property.Value.GetValue();
            // Completed Date is sent even while its row is hidden, so a work order not marked
            // completed is stored with the 1900 starting value.
            DateTime completedDate = (DateTime)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate).Property.Value.GetValue();
            DateTime enteredDate = (DateTime)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.EnteredDate).Property.Value.GetValue();
            PriorityWorkOrder priority = (PriorityWorkOrder)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.Priority).Property.Value.GetValue();
            StatusWorkOrder  status = (StatusWorkOrder)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.Status).Property.Value.GetValue();
            
            Int32 newID = 0;
            using (System.Data.Common.DbConnection cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                cn.Open();
 
                try
                {
                    List<System.Data.IDbDataParameter> outputParms = new List<System.Data.IDbDataParameter>();
                    var idOut = new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int);
                    idOut.Direction = ParameterDirection.Output;
                    outputParms.Add(idOut);
                    DALUtils.Procs.ExecuteNonQueryWithOutput(cn, "SIGNAL_WorkOrder_Insert", outputParms,
                                                             "@Status", status, "@Priority", priority, "@EnteredDate", enteredDate, "@ComplDate", completedDate,
                                                             "@ShortDesc", workReason, "@Description", description, "@WorkAuthBy", authorizedBy, "@AssignedTo", assignedTo,
                                                             "@WorkerComments", comments, "@UserWorkOrderID", userWorkOrderID);
                    newID = (Int32)idOut.Value;
                    cn.Close();

                    // Only a positive ID counts as success: the location asset is written, the
                    // stored work order is reloaded into _WorkOrder so later edits and the closing
                    // check have a record, and the form closes only on the plain Save path.
                    if (newID > 0)
                    {
                        SaveWorkOrderAssets(newID);
                        _WorkOrder = WorkOrder.GetWorkOrder(newID, _Signal.LocationID);
                        if (!addingAssets)
                        {
                            DialogResult = System.Windows.Forms.DialogResult.OK;
                            Close();
                        }
                    }
                    else
                        MessageBox.Show(this, "Work Order not saved",
                                        "Work Order Save Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                catch (Exception exc)
                {
                    throw new TrafficSignalOMException("Failed saving Traffic Signal work order to the database.", exc);
                }
            }
        }


        private void SaveWorkOrderAssets(Int32 workOrderID)
        {
            // Reads the location activity, defaulting to the lookup's ID 0 entry when no Location
            // row is found.
            PropertyEnumerator prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AppliesToLoc);
            ActivityLookupValue wl = Lookups.ActivityLookup.GetByID(0);
            if (prop.Property != null)
            {
                wl = (ActivityLookupValue)prop.Property.Value.GetValue();
            }
            
            if (prop != null)
            {
                // Calls SIGNAL_WorkOrderAssetsDelete for this work order and location with an
                // empty @SignalsToDelete, then inserts the location asset again when its activity
                // is not 0; signal assets are not inserted here. Each step opens its own
                // SqlConnection from the ADO.NET connection string.
                using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    conn.Open();

                    using (System.Data.SqlClient.SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.CommandText = "SIGNAL_WorkOrderAssetsDelete";
                        cmd.Parameters.Add("@WOItemID", DbType.Int32).Value = workOrderID;
                        cmd.Parameters.Add("@LocationID", DbType.Int32).Value = _Signal.LocationID;
                        cmd.Parameters.Add("@SignalsToDelete", SqlDbType.Char).Value = "";
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                if (wl.ID != 0) //add location to assets
                {
                    using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                    {
                        conn.Open();

                        using (System.Data.SqlClient.SqlCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;
                            cmd.CommandText = "SIGNAL_WorkOrderAssetInsert";
                            cmd.Parameters.Add("@WOItemID", DbType.Int32).Value = workOrderID;
                            cmd.Parameters.Add("@LocationID", DbType.Int32).Value = _Signal.LocationID;
                            // SignalID 0 marks the asset as the location activity, the same rule
                            // PopulateWorkOrderExisting uses to split assets into the Location and
                            // signal rows.
                            cmd.Parameters.Add("@SignalID", DbType.Int32).Value = 0;
                            cmd.Parameters.Add("@Activity", DbType.Int16).Value = wl.ID;
                            cmd.ExecuteNonQuery();
                        }

                        conn.Close();
                    }
                }
            }
            else
                MessageBox.Show(this, "Unable to locate the data properly.", 
                                "Apply To assets not saved", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        #endregion Work Order

        internal void ShowLookUp(String tableName)
        {
            // Reads the current user's permissions for the traffic signal module and hands them to
            // the lookup editor; any other table name does nothing.
            DALRINOR.Roadsoft.Shared.PCL.ModulePermissions perm = CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.TrafficSignal];
            switch (tableName)
            {
                case "zlkSIGNAL_LightStyle":
                    VELVATEC.Roadsoft.Shared.Forms.EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, (DALRINOR.Common.DB.PCL.IEnhancedLookup<DALRINOR.Common.DB.PCL.EnhancedLookupValue>)Lookups.LightStyleLookup, perm);
                    // The shared ItemsUpdated flag is set once the editor returns; the caller then
                    // rebuilds its grid.
                    VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkSIGNAL_Activity":
                    VELVATEC.Roadsoft.Shared.Forms.EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, (DALRINOR.Common.DB.PCL.IEnhancedLookup<DALRINOR.Common.DB.PCL.EnhancedLookupValue>)Lookups.ActivityLookup, perm);
                    VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;

            }
        }

        /// <summary>
        /// Negative property IDs for the device grid; PropertyChanged matches CategoryDescr and
        /// relies on the CategoryAbbrev row following it.
        /// </summary>
        private enum CategoryFields : int
        {
            CategoryDescr = -1,
            CategoryAbbrev = -2,
            DeviceDescr = -3,
            DeviceAbbrev = -4,
            LensApplies = -5,
            DirectionApplies = -6,
            TimingApplies = -7,
        }

        /// <summary>
        /// Negative property IDs for the work order grids, kept apart from the positive work order
        /// ID that the edit layout gives its other rows. AppliesToSignals is shared by every signal
        /// row and is the ID PropertyButtonClicked reacts to.
        /// </summary>
        private enum WorkOrderFields : int
        {
            WorkOrderInformation = -1,
            EnteredDate = -2,
            Status = -3,
            Priority = -4,
            AssignedTo = -5,
            AuthorizedBy = -6,
            CompletedDate = -7,
            WorkDetails = -8,
            Comments = -9,
            UserWorkOrderID = -10,
            Activity = -11,
            WorkReason = -12,
            ShortDesc = -13,
            AppliesTo = -14,
            AppliesToLoc = -15,
            AppliesToSignals = -16,
        }
    }
}
