/*
 * Presents one modal dialog that adds or edits a work order, an inspection or a maintenance record
 * for a single guardrail, with the fields laid out in a SmartPropertyGrid. The constructor takes
 * the mode from ActivityFormLoad and fills the grid. Edit modes, and new inspections or
 * maintenance, bind grid rows by name to an OM object, so edits land in that object. A new work
 * order instead uses grid-held managed values that are read back by row id. Save runs the mode's
 * checks and then either commits the edited object with EndEdit or calls an insert stored
 * procedure, while Cancel reverts edit-mode changes with CancelEdit; exceptions from these paths
 * are shown to the user through CommonUtils.DisplayException.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.Utils;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Guardrail.OM;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Extensions.PCL;



namespace VELVATEC.Roadsoft.Guardrail
{
    /// <summary>
    /// The mode stored in _FormType drives the grid content, the validation and the save path. The
    /// mode also decides which of _WorkOrder, _Inspection or _Maintenance this form's own code
    /// fills.
    /// </summary>
    public class ActivityForm : RSLDCBaseForm
    {

        /// <summary>
        /// Guardrail the activity belongs to. Its ID is passed to every insert procedure and
        /// duplicate-date query. Several of those uses first cast it to GuardrailLocation, and that
        /// cast throws InvalidCastException for any other Guardrail type.
        /// </summary>
        private OM.Guardrail _Guardrail;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _Cancel;
        private System.Windows.Forms.Button _Save;
        /// <summary>
        /// Set once in the constructor; Save, Cancel and the PropertyChanged handler all switch on
        /// it.
        /// </summary>
        private ActivityFormLoad _FormType;
        private DateTime _ActivityDate;
        /// <summary>
        /// The record bound to the grid in work order edit mode; in add mode it is filled only
        /// after a successful insert, by reloading the saved row.
        /// </summary>
        private WorkOrder _WorkOrder;
        /// <summary>
        /// Inspection bound to the grid in both inspection modes; null in the other modes, which
        /// never touch it.
        /// </summary>
        private Inspection _Inspection;
        /// <summary>
        /// Maintenance bound to the grid in both maintenance modes; null in the other modes.
        /// </summary>
        private Maintenance _Maintenance;
        /// <summary>
        /// Back colour that marks required rows. The PropertyChanged handler also paints Completed
        /// Date with it when that row appears.
        /// </summary>
        private Color RequiredFldColor = Color.LightGoldenrodYellow;

        /// <summary>
        /// Shown by both duplicate-date checks when another record for the same guardrail already
        /// has the chosen date.
        /// </summary>
        private const string DATE_EXISTS = "Date already exists; choose another.";
        private const string CHOOSE_COND = "Choose a condition for the guardrail.  It was left Not Rated.";

        #region Database Field Level Help String
        /// <summary>
        /// These help strings fill the grid's comments pane, which Populate_Insp and Populate_Maint
        /// make visible; work order rows pass an empty help text instead.
        /// </summary>
        private const string INSP_PEOPLE_HELP = "Person or people doing the inspection";
        private const string DATE_HELP = "Date inspection took place";
        /// <summary>
        /// Help for the Condition row. It describes each rating a user can choose instead of the
        /// NotRated default.
        /// </summary>
        private const string GFP_HELP = "Replace Critical - Guardrail or end treatment damage is so severe that it no longer functions as designed or has become a hazard to the traveling public\r\n\n" +
            "Replace Moderate - Guardrail or end treatment is obviously damaged but will still perform as designed for most traffic conditions\r\n\n" +
            "Satisfactory - Guardrail or end treatment damage is non-existent or minor and though in some cases not aesthetically pleasing, it will still perform its intended function\r\n\n" +
            "System Change - Guardrail not meeting a current standard to be replaced\r\n" + 
            "Maintain - Any type of guardrail maintenance";
        private const string INSP_MEMO_HELP = "Any additional detail pertaining to the inspection";
        private const string BEAMLENGTH_HELP = "Length of straight beam needed to replace existing beam";
        private const string CURVEDLENGTH_HELP = "Length of curved beam needed to replace existing beam";
        private const string RADIUS_HELP = "Filled when curved beam needs to be replaced.  It is an estimate of the amount of curve needed.";
        private const string POST_HELP = "A count of posts which need to be replaced";
        private const string TERMINAL_HELP = "A count of end terminals which need to be replaced";
        private const string REFLECTOR_HELP = "A count of reflectors which need to be replaced";
        private const string ATTENUATOR_HELP = "Yes if attenuator needs to be replaced";
        private const string ANCHOR_HELP = "A place to note anchorage detail for cases where guardrail connects to bridge barrier railing or fillerwalls";
        private const string TRAFFICCTL_HELP = "A place to note any specifics regarding traffic control to ensure safety of motorists and workers during time of guardrail repair";

        private const string ACCIDENTDATE_HELP = "Date the crash took place";
        private const string POLICE_HELP = "Police report number pertaining to the crash which damaged guardrail";
        /// <summary>
        /// Shown by Maint_EditCheck when the chosen work type's text is still Undefined.
        /// </summary>
        private const string CHOOSE_WORK = "Please choose a valid work type for the guardrail maintenance.";

        private const string MNT_PEOPLE_HELP = "Person or people doing the maintenance";
        private const string MNT_DATE_HELP = "Date maintenance took place";
        private const string MNT_TYPE_HELP = "Type of maintenance needed";
        private const string MNT_REASON_HELP = "Reason for maintenance";
        private const string MNT_AUTH_HELP = "Authorization source of the maintenance";
        private const string MNT_MEMO_HELP = "Any additional detail pertaining to the maintenance";
        #endregion

        /// <summary>
        /// Negative row ids, one per inspection field, that Populate_Insp assigns so each row has
        /// its own id. They are separate from the root categories, which use the inspection's own
        /// ID.
        /// </summary>
        private enum InspectionFields
        {
            InspectionDate = -1,
            Inspectors = -2,
            Condition = -3,
            Memo = -4,
            LengthOfBeamNeeded = -5,
            LengthOfCurvedBeamNeeded = -6,
            EstimatedRadius = -7,
            NumberOfPosts = -8,
            NumberOfTerminals = -9,
            ReflectorsNeeded = -10,
            ReplaceAttenuator = -11,
            TypeOfEndAnchorNeeded = -12,
            TypeOfTrafficControlNeededDuringRepair = -13, //	Text
            CrashDate = -14, //	Date
            PoliceReportNumber = -15, //	Text
        }
        /// <summary>
        /// Row ids for work order fields. SaveNewWorkOrder finds the managed rows by these values.
        /// The PropertyChanged handler uses the literals -3 (Status) and -7 (CompletedDate), so
        /// renumbering them here must be matched there. WorkOrderInformation shares -1 with the
        /// root category of the add layout.
        /// </summary>
        private enum WorkOrderFields
        {
            WorkOrderInformation = -1,
            EnteredDate = -2,
            Status = -3,
            Priority = -4,
            AssignedTo = -5,
            AuthorizedBy = -6,
            CompletedDate = -7,
            ShortDesc = -8,
            WorkDetails = -9,
            Comments = -10,
            UserWorkOrderID = -11,
            Activity = -12
        }

        #region Constructors

        /// <summary>
        /// Builds the dialog for an add mode: it styles the grid before anything is appended, then
        /// the matching PopulateXNew method fills it. Edit modes fall through this switch
        /// untouched. They are filled by the three-argument overload, which chains to this
        /// constructor first.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, OM.Guardrail grail)
        {
            // Creates the buttons and grid, and wires their events; every later line dereferences
            // those controls.
            InitializeComponent();
            _Cancel.Image = Shared.Properties.Resources.cancel;
            _Save.Image = Shared.Properties.Resources.save;
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            _SmartPropertyGrid.SetTabStopOnUnits(); //must be done after setting style
            _FormType = eFormType;
            _Guardrail = grail;
            switch (eFormType)
            {
                case ActivityFormLoad.WorkOrderAdd:
                    PopulateWorkOrderNew();
                    break;
                case ActivityFormLoad.InspectionAdd:
                    PopulateInspectionNew();
                    break;
                case ActivityFormLoad.MaintenanceAdd:
                    PopulateMaintenanceNew();
                    break;
            }
        }

        /// <summary>
        /// Edit-mode constructor. The chained constructor has already styled the grid and skipped
        /// the edit mode, so this switch loads record id for the guardrail's ID and fills the grid.
        /// If an add mode is passed here, the chained call builds the add layout and id is ignored.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, OM.Guardrail grail, int id)
            : this(eFormType, grail)
        {
            switch (eFormType)
            {
                case ActivityFormLoad.WorkOrderEdit:
                    PopulateWorkOrderExisting(((GuardrailLocation)grail).ID, id);
                    break;
                case ActivityFormLoad.InspectionEdit:
                    PopulateInspectionExisting(((GuardrailLocation)grail).ID, id);
                    break;
                case ActivityFormLoad.MaintenanceEdit:
                    PopulateMaintenanceExisting(((GuardrailLocation)grail).ID, id);
                    break;
            }
        }

        #endregion

        #region Public Methods

        public DateTime ActivityDate
        {
            get { return _ActivityDate; }
            set
            {
                if (_ActivityDate != value)
                {
                    _ActivityDate = value;
                }
            }
        }

        /// <summary>
        /// Exposes the work order to the caller after the dialog returns OK: the edited object in
        /// edit mode, or the row reloaded by its new key after an add.
        /// </summary>
        public VELVATEC.Roadsoft.Guardrail.OM.WorkOrder WorkOrder
        {
            get { return _WorkOrder; }
            set
            {
                if (_WorkOrder != value)
                {
                    _WorkOrder = value;
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Dispatches on mode. Edit modes validate the bound object and commit it with EndEdit; add
        /// modes validate and run an insert. A failed check shows its message and returns false, so
        /// the dialog stays open. Any exception, including the GuardrailOMException wrappers the
        /// helpers throw, is displayed here and also leaves the form open, because Close is not
        /// reached.
        /// </summary>
        private void _Save_Click(object sender, EventArgs e)
        {

            try
            {

                switch (_FormType)
                {
                    case ActivityFormLoad.WorkOrderEdit:
                        if (WorkOrder_EditCheck())
                        {
                            // EndEdit ends the transaction that BeginEdit opened while the grid
                            // was being populated. This form runs no database call of its own for
                            // an edit.
                            _WorkOrder.EndEdit();
                            // The work order branches set DialogResult to OK before closing; the
                            // inspection and maintenance branches call Close without setting it.
                            this.DialogResult = DialogResult.OK;
                            Close();
                        }
                        break;
                    case ActivityFormLoad.WorkOrderAdd:
                        // SaveNewWorkOrder validates on its own and closes the form itself on
                        // success, so this branch has no check or Close.
                        SaveNewWorkOrder();
                        break;
                    case ActivityFormLoad.InspectionEdit:
                        if (Insp_EditCheck("Edit"))
                        {
                            _Inspection.EndEdit();
                            Close();
                        }
                        break;
                    case ActivityFormLoad.InspectionAdd:
                        if (Insp_EditCheck("Add"))
                        {
                            // SaveNewInspection shows a message for a negative returned key but
                            // does not throw, so Close runs after it in both cases.
                            SaveNewInspection();
                            Close();
                        }
                        break;
                    case ActivityFormLoad.MaintenanceEdit:
                        if (Maint_EditCheck("Edit"))
                        {
                            _Maintenance.EndEdit();
                            Close();
                        }
                        break;
                    case ActivityFormLoad.MaintenanceAdd:
                        if (Maint_EditCheck("Add")) 
                        {
                            SaveNewMaintenance();
                            Close();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// In edit modes, CancelEdit reverts whatever the grid wrote into the bound object. Add
        /// modes have nothing to revert, because their new object or managed values are dropped
        /// with the form. The designer also gives this button DialogResult.Cancel.
        /// </summary>
        private void _Cancel_Click(object sender, EventArgs e)
        {

            try
            {
                switch (_FormType)
                {
                    case ActivityFormLoad.WorkOrderEdit:
                        _WorkOrder.CancelEdit();
                        break;
                    case ActivityFormLoad.InspectionEdit:
                        _Inspection.CancelEdit();
                        break;
                    case ActivityFormLoad.MaintenanceEdit:
                        _Maintenance.CancelEdit();
                        break;
                }
                this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Keeps the Completed Date row in step with Status for work orders in both modes. Choosing
        /// Completed shows the row, sets it to today and marks it required. Any other status hides
        /// the row without clearing its value. For example, going from New to Completed fills in
        /// today's date; switching back to another status hides the row, which still holds that
        /// date. Changes to any other row, and every change in inspection or maintenance modes, do
        /// nothing here.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                // Row id of the changed property, compared with the WorkOrderFields numbers below.
                int iDataField = e.PropertyEnum.Property.Id;
                switch (_FormType)
                {
                    case ActivityFormLoad.WorkOrderAdd:
                    case ActivityFormLoad.WorkOrderEdit:
                        switch (iDataField)
                        {
                            case -3: //work order status
                                // The Status row holds a StatusWorkOrder in both layouts: a
                                // managed value in add mode and a bound property in edit mode. The
                                // unboxing cast relies on this.
                                if (((StatusWorkOrder)e.PropertyEnum.Property.Value.GetValue()) == StatusWorkOrder.Completed)
                                {
                                    PropertyEnumerator propComplDate = _SmartPropertyGrid.FindProperty(-7);
                                    propComplDate.Property.Value.SetValue(DateTime.Today);
                                    propComplDate.Property.BackColor = RequiredFldColor;
                                    _SmartPropertyGrid.ShowProperty(propComplDate, true);
                                }
                                else
                                {
                                    PropertyEnumerator propComplDate = _SmartPropertyGrid.FindProperty(-7);
                                    _SmartPropertyGrid.ShowProperty(propComplDate, false);
                                }
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion

        #region Work Order Methods

        /// <summary>
        /// Loads the work order by its ID and the guardrail ID, and opens an edit transaction with
        /// BeginEdit so Cancel can roll it back. It then appends rows bound to the object's
        /// properties by name. Work Order ID, Activity, Status and Completed Date get
        /// WorkOrderFields ids; the other rows use the work order's own ID as their row id.
        /// </summary>
        private void PopulateWorkOrderExisting(int grailID, int WOID)
        {
            this.Text = "Edit Work Order";
            // The work order ID comes first and the guardrail ID second, the same order
            // SaveNewWorkOrder uses for its reload.
            _WorkOrder = WorkOrder.GetWorkOrder(WOID, grailID);
            _WorkOrder.BeginEdit();
            if (_WorkOrder != null)
            {
                PropertyEnumerator propRoot = _SmartPropertyGrid.AppendRootCategory(_WorkOrder.ID, "Work Order Information");
                PropertyEnumerator prop = _SmartPropertyGrid.AppendProperty(propRoot, (int)WorkOrderFields.UserWorkOrderID, "Work Order ID", _WorkOrder, "UserWorkOrderID", "");
                prop.Property.BackColor = RequiredFldColor;
                prop = _SmartPropertyGrid.AppendProperty(propRoot, _WorkOrder.ID, "Entered Date", _WorkOrder, "DateEntered", "");
                prop.Property.BackColor = RequiredFldColor;
                prop = _SmartPropertyGrid.AppendProperty(propRoot, (int)WorkOrderFields.Activity, "Activity", _WorkOrder, "Activity", "",
                        new PropertyValueDisplayedAsAttribute(false, OM.Lookups.ActivityLookup.ToArray()));
                prop.Property.BackColor = RequiredFldColor;
                prop = _SmartPropertyGrid.AppendProperty(propRoot, (int)WorkOrderFields.Status, "Status", _WorkOrder, "Status", "");
                prop = _SmartPropertyGrid.AppendProperty(propRoot, (int)WorkOrderFields.CompletedDate, "Completed Date", _WorkOrder, "DateCompleted", "");
                // Completed Date starts hidden unless the loaded status is Completed; from then on
                // the PropertyChanged handler shows or hides it.
                if (_WorkOrder.Status != StatusWorkOrder.Completed)
                {
                    _SmartPropertyGrid.ShowProperty(prop, false);
                }
                prop = _SmartPropertyGrid.AppendProperty(propRoot, _WorkOrder.ID, "Priority", _WorkOrder, "Priority", "");
                prop = _SmartPropertyGrid.AppendProperty(propRoot, _WorkOrder.ID, "Assigned To", _WorkOrder, "AssignedTo", "");
                prop = _SmartPropertyGrid.AppendProperty(propRoot, _WorkOrder.ID, "Authorized By", _WorkOrder, "AuthorizedBy", "");
                prop = _SmartPropertyGrid.AppendProperty(propRoot, _WorkOrder.ID, "Short Desc.", _WorkOrder, "DescriptionShort", "");
                prop.Property.BackColor = RequiredFldColor;
                // The TextBoxEditor together with the multiline look and a triple-height row give
                // free text room to wrap; Worker Comments repeats this setup.
                prop = _SmartPropertyGrid.AppendProperty(propRoot, _WorkOrder.ID, "Work Details", _WorkOrder, "Description", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                prop.Property.Look = new PropertyMultilineEditLook();
                prop.Property.HeightMultiplier = 3;
                prop = _SmartPropertyGrid.AppendProperty(propRoot, _WorkOrder.ID, "Worker Comments", _WorkOrder, "Comments", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                prop.Property.Look = new PropertyMultilineEditLook();
                prop.Property.HeightMultiplier = 3;
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Work Order Not Found");
            }
            // Runs after every row is appended, so expansion and the label-column width take all
            // rows into account.
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Fills the grid with managed rows, whose values are held by the grid rather than an
        /// object, each tagged with a WorkOrderFields id for SaveNewWorkOrder to read back. The
        /// defaults are an empty ID, today's entered date, the Activity lookup entry with ID 0,
        /// Status New, Priority Undefined, and a fixed early Completed Date that stays hidden while
        /// Status is not Completed.
        /// </summary>
        private void PopulateWorkOrderNew()
        {
            this.Text = "Add Work Order";
            PropertyEnumerator propRoot = _SmartPropertyGrid.AppendRootCategory(-1, "Work Order Information");
            PropertyEnumerator prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.UserWorkOrderID, "Work Order ID", typeof(string), "", "");
            prop.Property.BackColor = RequiredFldColor;
            prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.EnteredDate, "Entered Date", typeof(DateTime), DateTime.Today, "");
            prop.Property.BackColor = RequiredFldColor;
            // GetByID(0) seeds the placeholder activity, which SaveNewWorkOrder rejects until the
            // user picks another one.
            prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.Activity, "Activity", typeof(ActivityLookupValue), OM.Lookups.ActivityLookup.GetByID(0), "",
                            new PropertyValueDisplayedAsAttribute(false, OM.Lookups.ActivityLookup.ToArray()));
            prop.Property.BackColor = RequiredFldColor;
            prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.Status, "Status", typeof(StatusWorkOrder), StatusWorkOrder.New, "");
            // DateTime.Parse reads this text using the current culture's date order. Day and month
            // are both 01, so either order gives the same date.
            prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.CompletedDate, "Completed Date", typeof(DateTime), DateTime.Parse("01/01/1900 00:00:00"), "");
            _SmartPropertyGrid.ShowProperty(prop, false);
            prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.Priority, "Priority", typeof(PriorityWorkOrder), PriorityWorkOrder.Undefined, "");
            prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.AssignedTo, "Assigned To", typeof(string), "", "");
            prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.AuthorizedBy, "Authorized By", typeof(string), "", "");
            prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.ShortDesc, "Short Desc.", typeof(string), "", "");
            prop.Property.BackColor = RequiredFldColor;
            prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.WorkDetails, "Work Details", typeof(string), "", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            prop.Property.Look = new PropertyMultilineEditLook();
            prop.Property.HeightMultiplier = 3;
            prop = _SmartPropertyGrid.AppendManagedProperty(propRoot, (int)WorkOrderFields.Comments, "Worker Comments", typeof(string), "", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            prop.Property.Look = new PropertyMultilineEditLook();
            prop.Property.HeightMultiplier = 3;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }


        private void SaveNewWorkOrder()
        {

            var userID = String.Empty;
            var shortDesc = String.Empty;
            int _userID;
            PropertyEnumerator prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.UserWorkOrderID);
            if (prop != null)
            {
                // The cast expects the row to still hold the string it was seeded with. An empty
                // ID stops the save with a prompt.
                userID = (string)prop.Property.Value.GetValue();
                if (userID.Length == 0)
                {
                    MessageBox.Show(this, "Please enter a Work Order ID.", "Enter Work Order ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "Work Order ID Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.EnteredDate);
            var entDate = (DateTime)prop.Property.Value.GetValue();

            if (!SharedUtils.IsValidSmallDateTime(entDate))
            {
                MessageBox.Show(this, "Please select a valid entered date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Activity);
            ActivityLookupValue activity;
            if (prop != null)
            {
                activity = (ActivityLookupValue)prop.Property.Value.GetValue();
                // ID 0 is the placeholder activity seeded by PopulateWorkOrderNew, so an Activity
                // row the user never changed is rejected.
                if (activity.ID == 0)
                {
                    MessageBox.Show(this, "Please choose an Activity.", "Choose Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "Activity Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
            var complDate = (DateTime)prop.Property.Value.GetValue();

            // An invalid completed date blocks the save only when Status reads Completed; Status
            // is compared here through its ToString text. Otherwise the date is replaced with the
            // same fixed early date the add layout seeds, so the insert receives that value.
            if (!SharedUtils.IsValidSmallDateTime(complDate))
            {
                if (_SmartPropertyGrid.FindProperty((int)WorkOrderFields.Status).Property.Value.GetValue().ToString().Equals("Completed"))
                {
                    MessageBox.Show(this, "Please select a valid completed date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    //it's possible screen show completed date when status was changed after the screen was loaded
                    complDate = new DateTime(1900, 1, 1, 0, 0, 0);
                    // Writes the replacement back into the hidden row so the grid and the insert
                    // hold the same value.
                    _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate).Property.Value.SetValue(complDate);
                }
            }


            prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.ShortDesc);
            if (prop != null)
            {
                shortDesc = (string)prop.Property.Value.GetValue();
                if (shortDesc.Length == 0)
                {
                    MessageBox.Show(this, "Please enter a Short Description.", "Enter Short Description", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "Short Description Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Optional fields are read without emptiness checks, so empty strings pass straight to
            // the procedure.
            prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AssignedTo);
            var assignedTo = (string)prop.Property.Value.GetValue();

            prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AuthorizedBy);
            var authorizedBy = (string)prop.Property.Value.GetValue();

            prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Comments);
            var comments = (string)prop.Property.Value.GetValue();

            prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.WorkDetails);
            var workDetails = (string)prop.Property.Value.GetValue();

            prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Priority);
            var priority = (PriorityWorkOrder)prop.Property.Value.GetValue();

            prop = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Status);
            // Status is read again, this time as the enum value for the insert; above it was only
            // compared by its text.
            StatusWorkOrder status = (StatusWorkOrder)prop.Property.Value.GetValue();

            Int64 newID = 0;

            // The using block disposes the connection even when the insert or the reload throws.
            using (DbConnection conn = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                try
                {
                    List<IDbDataParameter> outputParams = new List<IDbDataParameter>();
                    // Output parameter that returns the new row's key. It is typed Int, which is
                    // why it is unboxed with (int) below.
                    SqlParameter param = new SqlParameter("@ID", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    outputParams.Add(param);
                    // Inputs follow the output list as name/value pairs. The guardrail ID here is
                    // read from _Guardrail.ID directly, without the GuardrailLocation cast the
                    // other inserts apply.
                    Procs.ExecuteNonQueryWithOutput(conn, "GRAILWorkOrder_Insert",
                                                            outputParams,
                                                            "@GuardrailID", _Guardrail.ID,
                                                            "@Activity", activity.ID,
                                                            "@Status", status,
                                                            "@Priority", priority,
                                                            "@EnteredDate", entDate,
                                                            "@ComplDate", complDate,
                                                            "@ShortDesc", shortDesc,
                                                            "@Description", workDetails,
                                                            "@WorkAuthBy", authorizedBy,
                                                            "@AssignedTo", assignedTo,
                                                            "@WorkerComments", comments,
                                                            "@UserWorkOrderID", userID);
                    // If @ID comes back as DBNull, this unboxing cast throws InvalidCastException,
                    // which lands in the catch below and is wrapped.
                    newID = (int)param.Value;
                    // Closed before the message box or the reload, so no connection is held open
                    // while the user reads a message.
                    conn.Close();
                    // A negative key is treated as a failed save: the error message shows and the
                    // form stays open so the user can retry.
                    if (newID < 0)
                    {
                        MessageBox.Show(this, "Work Order not saved", "Work Order Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Converts the Int64 key back to int for GetWorkOrder. It always fits
                        // because it came from an int; for example, 1532 becomes "1532" and parses
                        // back to 1532.
                        int.TryParse(newID.ToString(), out _userID);
                        _WorkOrder = OM.WorkOrder.GetWorkOrder(_userID, _Guardrail.ID);
                        this.DialogResult = DialogResult.OK;
                        Close();
                    }
                }
                catch (Exception ex)
                {
                    // Wraps any failure of the insert or the reload; _Save_Click catches the
                    // wrapper and displays it.
                    throw new GuardrailOMException("Failed saving Guardrail work order to the database.", ex);
                }
            }
        }

        /// <summary>
        /// Validates the edited object before EndEdit. DateCompleted and then DateEntered must both
        /// pass IsValidSmallDateTime, whatever the Status is. It does not check the Work Order ID,
        /// activity or short description the way SaveNewWorkOrder does for a new record.
        /// </summary>
        private bool WorkOrder_EditCheck()
        {
            try
            {
                if (!SharedUtils.IsValidSmallDateTime(_WorkOrder.DateCompleted))
                {
                    MessageBox.Show(this, "Please select a valid completed date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                if (!SharedUtils.IsValidSmallDateTime(_WorkOrder.DateEntered))
                {
                    MessageBox.Show(this, "Please select a valid entered date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw new GuardrailOMException("Failed preparing to save guardrail work order to the database.", ex);
            }
            return true;
        }
        #endregion

        #region Inspection Methods

        /// <summary>
        /// Loads the inspection and starts BeginEdit so Cancel can undo the grid's writes, then
        /// builds the grid through Populate_Insp, the same builder the add path uses.
        /// </summary>
        private void PopulateInspectionExisting(int grailID, int inspID)
        {
            this.Text = "Edit Inspection";
            _Inspection = Inspection.GetInspection(inspID, grailID);
            _Inspection.BeginEdit();
            Populate_Insp();
        }

        /// <summary>
        /// Builds the inspection grid from _Inspection in three categories: Inspection Information,
        /// Replacement Detail and Crash Information. Each row is bound by name to an Inspection
        /// property and carries a help string for the comments pane. The inspector row lists
        /// CrewList().InspectionCrew and uses the registered editlist feel.
        /// </summary>
        private void Populate_Insp()
        {
            List<string> inspectorList = new CrewList().InspectionCrew;

            if (_Inspection != null)
            {
                PropertyEnumerator propRoot = _SmartPropertyGrid.AppendRootCategory(_Inspection.ID, "Inspection Information");
                _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.InspectionDate, "Inspection Date", _Inspection, "InspectDate", DATE_HELP).Property.BackColor = RequiredFldColor;
                PropertyEnumerator prop = _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.Inspectors, "Inspector(s)", _Inspection, "Inspectors", INSP_PEOPLE_HELP, 
                                            new PropertyValueDisplayedAsAttribute(inspectorList));
                prop.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
                prop.Property.BackColor = RequiredFldColor;
                _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.Condition, "Condition", _Inspection, "Condition", GFP_HELP).Property.BackColor = RequiredFldColor;
                prop = _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.Memo, "Memo", _Inspection, "Memo", INSP_MEMO_HELP, new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                prop.Property.Look = new PropertyMultilineEditLook();
                prop.Property.HeightMultiplier = 3;
                propRoot = _SmartPropertyGrid.AppendRootCategory(_Inspection.ID, "Replacement Detail");
                // Each length row also binds a unit property of the same object under the "unit"
                // value. The unit look displays it and the editunit feel edits it, and a validator
                // limits the number to 0 through 999999999. The curved length and radius rows
                // below follow the same pattern.
                PropertyEnumerator propBeamNeeded = _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.LengthOfBeamNeeded, "Length of beam needed", _Inspection, "BeamLength", BEAMLENGTH_HELP);
                propBeamNeeded.Property.AddValue("unit", _Inspection, "FlatUnit");
                propBeamNeeded.Property.Look = new PropertyUnitLook();
                propBeamNeeded.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                propBeamNeeded.Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 999999999m);
                PropertyEnumerator propCurvedLength = _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.LengthOfCurvedBeamNeeded, "Length of curved beam needed", _Inspection, "CurvedBeamLength", CURVEDLENGTH_HELP);
                propCurvedLength.Property.AddValue("unit", _Inspection, "CurvedUnit");
                propCurvedLength.Property.Look = new PropertyUnitLook();
                propCurvedLength.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                propCurvedLength.Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 999999999m);
                PropertyEnumerator propCurvedRadius = _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.EstimatedRadius, "Estimated radius", _Inspection, "EstimRadius", RADIUS_HELP);
                propCurvedRadius.Property.AddValue("unit", _Inspection, "RadiusUnit");
                propCurvedRadius.Property.Look = new PropertyUnitLook();
                propCurvedRadius.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editunit");
                propCurvedRadius.Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 999999999m);
                // Count rows for posts, terminals and reflectors carry the same 0 to 999999999
                // validator but no unit.
                _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.NumberOfPosts, "Number of posts", _Inspection, "Posts", POST_HELP).Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 999999999m);
                _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.NumberOfTerminals, "Number of terminals", _Inspection, "Terminals", TERMINAL_HELP).Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 999999999m);
                _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.ReflectorsNeeded, "Reflectors needed", _Inspection, "Reflectors", REFLECTOR_HELP).Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 999999999m);
                // Displays the boolean as Yes for true and No for false instead of its raw value.
                _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.ReplaceAttenuator, "Replace Attenuator", _Inspection, "ReplaceAttenuator", ATTENUATOR_HELP).Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.TypeOfEndAnchorNeeded, "Type of end anchor needed", _Inspection, "Anchor", ANCHOR_HELP);
                _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.TypeOfTrafficControlNeededDuringRepair, "Type of traffic control needed during repair", _Inspection, "TrafficCtl", TRAFFICCTL_HELP);
                propRoot = _SmartPropertyGrid.AppendRootCategory(_Inspection.ID, "Crash Information");
                _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.CrashDate, "Crash Date", _Inspection, "AccidentDate", ACCIDENTDATE_HELP);
                _SmartPropertyGrid.AppendProperty(propRoot, (int)InspectionFields.PoliceReportNumber, "Police Report Number", _Inspection, "PoliceRptNum", POLICE_HELP);
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Inspection Not Found");
            }
            // Enlarges the form from its designer size of 304 by 357 to fit the longer inspection
            // layout.
            this.Width = 560;
            this.Height = 580;
            // Replaces the designer's Tab-only navigation so Tab, arrow keys and left/right keys
            // move between rows, and movement wraps at the ends.
            _SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Control | VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.LeftRight | VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Tab | VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Up | VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Down | VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Wrap;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Creates an unsaved inspection for this guardrail, dated today, with empty inspectors,
        /// Condition NotRated, zero quantities, feet for all three units and the fixed early date
        /// as the crash date. It then builds the same grid the edit path uses. Insp_EditCheck
        /// rejects NotRated, so the user must choose a condition before saving. No BeginEdit is
        /// started, which matches Cancel calling CancelEdit only in edit modes.
        /// </summary>
        private void PopulateInspectionNew()
        {
            this.Text = "Add Inspection";
            DateTime date = DateTime.Parse("01/01/1900 00:00:00");
            _Inspection = new Inspection(-9, ((GuardrailLocation)_Guardrail).ID, DateTime.Today,
                                            "", 
                                            GuardrailCondition.NotRated, 0, 0, Unit.feet, 0, Unit.feet, 0, Unit.feet, 0, 0, 0, false, "", "",
                                            date, "", "", false);
            Populate_Insp();
        }

        /// <summary>
        /// Runs the inspection checks in order: valid inspection date, non-empty inspectors, valid
        /// crash date, a condition other than NotRated, and finally a count of other inspections
        /// for this guardrail on the same date. source selects the duplicate query; "Add" counts
        /// every row on that date, while "Edit" leaves out the row being edited by its ID. Any
        /// exception, such as the NullReferenceException from a null Inspectors string, comes back
        /// as GuardrailOMException.
        /// </summary>
        private bool Insp_EditCheck(string source)
        {
            try
            {
                if (!SharedUtils.IsValidSmallDateTime(_Inspection.InspectDate))
                {
                    MessageBox.Show(this, "Please select a valid inspection date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                if (_Inspection.Inspectors.Equals(""))
                {
                    MessageBox.Show("Please enter an Inspector(s) Name.  It is left empty.", "Condition Undefined", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // The crash date is validated even though its row is not coloured as required.
                if (!SharedUtils.IsValidSmallDateTime(_Inspection.AccidentDate))
                {
                    MessageBox.Show(this, "Please select a valid accident date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // Condition is compared by its enum name, so renaming the NotRated member would
                // make this check stop matching.
                if (_Inspection.Condition.ToString() == "NotRated")
                {
                    MessageBox.Show(this, CHOOSE_COND, "Choose a Condition", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                // The duplicate check opens its own connection, separate from the one the insert
                // uses later.
                using (DbConnection conn = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                {
                    conn.Open();
                    // If source is neither "Add" nor "Edit", -99 stays here, and the != 0 test
                    // below then reports the date as taken.
                    Int32 existOld = -99;
                    if (source == "Add")
                    {
                        var existCount = Inline.GetScalar(conn, "Select Count(*) as rowcnt from GRAIL_Inspection Where GrailID=@grailID and InspectDate=@date",
                            "@grailID", ((GuardrailLocation)_Guardrail).ID,
                            "@date", _Inspection.InspectDate);
                        // The guard maps a null or DBNull scalar to 0. For example, two
                        // inspections already on that date give a count of 2, and the save is
                        // blocked.
                        existOld = (existCount == null || existCount == DBNull.Value ? 0 : Convert.ToInt32(existCount));
                    }
                    else if (source == "Edit")
                    {
                        // For example, when inspection 42 is edited and keeps its own date, ID<>42
                        // leaves it out, the count is 0, and the check passes.
                        var existCount = Inline.GetScalar(conn, "Select Count(*) as rowcnt from GRAIL_Inspection Where GrailID=@grailID and InspectDate=@date and ID<>@ID",
                            "@grailID", ((GuardrailLocation)_Guardrail).ID,
                            "@date", _Inspection.InspectDate,
                            "@ID", _Inspection.ID);
                        existOld = (existCount == null || existCount == DBNull.Value ? 0 : Convert.ToInt32(existCount));
                    }
                    conn.Close();

                    if (existOld != 0)
                    {
                        MessageBox.Show(this, DATE_EXISTS, "Inspection Exists with this Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new GuardrailOMException("Failed preparing to save Guardrail inspection to the database.", ex);
            }

            return true;
        }

        private void SaveNewInspection()
        {
            using (DbConnection conn = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                try
                {
                    List<IDbDataParameter> outputParams = new List<IDbDataParameter>();
                    SqlParameter param = new SqlParameter("@ID", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    outputParams.Add(param);
                    Procs.ExecuteNonQueryWithOutput(conn, "GRAILInspection_Insert",
                                                            outputParams,
                                                            "@GrailID", ((GuardrailLocation)_Guardrail).ID,
                                                            "@InspectDate", _Inspection.InspectDate,
                                                            "@Inspectors", _Inspection.Inspectors,
                                                            "@Condition", _Inspection.Condition,
                                                            "@GrailPriority", _Inspection.GrailPriority,
                                                            "@BeamLength", _Inspection.BeamLength,
                                                            "@FlatUnit", _Inspection.FlatUnit,
                                                            "@CurvedBeamLength", _Inspection.CurvedBeamLength,
                                                            "@CurvedUnit", _Inspection.CurvedUnit,
                                                            "@EstimRadius", _Inspection.EstimRadius,
                                                            "@RadiusUnit", _Inspection.RadiusUnit,
                                                            "@Posts", _Inspection.Posts,
                                                            "@Terminals", _Inspection.Terminals,
                                                            "@Reflectors", _Inspection.Reflectors,
                                                            "@ReplaceAttenuator", _Inspection.ReplaceAttenuator,
                                                            "@Anchor", _Inspection.Anchor,
                                                            "@TrafficCtl", _Inspection.TrafficCtl,
                                                            "@AccidentDate", _Inspection.AccidentDate,
                                                            "@PoliceRptNum", _Inspection.PoliceRptNum,
                                                            "@Memo", _Inspection.Memo);
                    // The unboxing cast from the output parameter behaves as in the work order
                    // insert: a DBNull value throws and is wrapped below.
                    Int64 newID = (int)param.Value;
                    conn.Close();
                    if (newID < 0)
                    {
                        MessageBox.Show(this, "Inspection not saved", "Inspection Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    throw new GuardrailOMException("Failed saving Guardrail inspection to the database.", ex);
                }
            }
        }



        #endregion

        #region Maintenance Methods

        /// <summary>
        /// Loads the maintenance record, starts BeginEdit so Cancel can revert it, and builds the
        /// grid with Populate_Maint, the same builder the add path uses.
        /// </summary>
        private void PopulateMaintenanceExisting(int grailID, int mntID)
        {
            this.Text = "Edit Maintenance";
            _Maintenance = Maintenance.GetMaintenance(mntID, grailID);
            _Maintenance.BeginEdit();
            Populate_Maint();
        }

        /// <summary>
        /// Builds the maintenance grid bound to _Maintenance, and every row uses the maintenance's
        /// ID as its row id. The crew row lists CrewList().MaintenanceCrew with the editlist feel
        /// and a validator limited to 50 characters. Work type, reason and authorization are chosen
        /// from their lookup lists.
        /// </summary>
        private void Populate_Maint()
        {
            List<string> inspectorList = new CrewList().MaintenanceCrew;

            if (_Maintenance != null)
            {
                PropertyEnumerator propRoot = _SmartPropertyGrid.AppendRootCategory(_Maintenance.ID, "Maintenance Information");
                _SmartPropertyGrid.AppendProperty(propRoot, _Maintenance.ID, "Work Date", _Maintenance, "WorkDate", MNT_DATE_HELP).Property.BackColor = RequiredFldColor;
                PropertyEnumerator prop = _SmartPropertyGrid.AppendProperty(propRoot, _Maintenance.ID, "Crew", _Maintenance, "Crew", MNT_PEOPLE_HELP, new PropertyValueDisplayedAsAttribute(inspectorList));
                prop.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
                prop.Property.Value.Validator = new PropertyValidatorStringLength(50);
                prop.Property.BackColor = RequiredFldColor;
                _SmartPropertyGrid.AppendProperty(propRoot, _Maintenance.ID, "Work Type", _Maintenance, "WorkType", MNT_TYPE_HELP,
                            new PropertyValueDisplayedAsAttribute(false, OM.Lookups.WorkTypeLookup.ToArray())).Property.BackColor = RequiredFldColor;
                _SmartPropertyGrid.AppendProperty(propRoot, _Maintenance.ID, "Work Reason", _Maintenance, "WorkReason", MNT_REASON_HELP,
                            new PropertyValueDisplayedAsAttribute(false, OM.Lookups.WorkReasonLookup.ToArray()));
                _SmartPropertyGrid.AppendProperty(propRoot, _Maintenance.ID, "Work Authorization", _Maintenance, "WorkAuth", MNT_AUTH_HELP,
                            new PropertyValueDisplayedAsAttribute(false, OM.Lookups.WorkAuthorizationLookup.ToArray()));
                prop = _SmartPropertyGrid.AppendProperty(propRoot, _Maintenance.ID, "Memo", _Maintenance, "Memo", MNT_MEMO_HELP, new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                prop.Property.Look = new PropertyMultilineEditLook();
                prop.Property.HeightMultiplier = 3;
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Maintenance Not Found");
            }
            // Shows the help strings in a comments pane 80 pixels tall.
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.CommentsHeight = 80;
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Starts a new maintenance for this guardrail, dated today, with empty crew and memo. For
        /// work type, reason and authorization it picks the lookup entry whose ID is 0. Each loop
        /// keeps the last matching index and falls back to index 0 when no entry has ID 0; for
        /// example, WorkTypeLookup IDs 3, 0, 5 give iType 1.
        /// </summary>
        private void PopulateMaintenanceNew()
        {
            this.Text = "Add Maintenance";

            DateTime newDate = DateTime.Parse("01/01/1900 00:00:00");
            int iType = 0;
            int iReason = 0;
            int iAuth = 0;
            for (int i = 0; i < OM.Lookups.WorkTypeLookup.Count; i++)
            {
                if (OM.Lookups.WorkTypeLookup[i].ID == 0)
                {
                    iType = i;
                }
            }
            for (int i = 0; i < OM.Lookups.WorkReasonLookup.Count; i++)
            {
                if (OM.Lookups.WorkReasonLookup[i].ID == 0)
                {
                    iReason = i;
                }
            }
            for (int i = 0; i < OM.Lookups.WorkAuthorizationLookup.Count; i++)
            {
                if (OM.Lookups.WorkAuthorizationLookup[i].ID == 0)
                {
                    iAuth = i;
                }
            }
            _Maintenance = new Maintenance(-9, ((GuardrailLocation)_Guardrail).ID, DateTime.Today,
                                            "", OM.Lookups.WorkTypeLookup[iType], OM.Lookups.WorkReasonLookup[iReason], OM.Lookups.WorkAuthorizationLookup[iAuth], "", false);
            Populate_Maint();
        }

        /// <summary>
        /// Checks the work date, a non-empty crew and a work type whose ToString text is not
        /// Undefined. It then counts other maintenance rows for this guardrail on the same work
        /// date, leaving out its own ID when source is "Edit". Work reason and authorization are
        /// not checked. Exceptions are wrapped as GuardrailOMException.
        /// </summary>
        private bool Maint_EditCheck(string source)
        {
            try
            {
                if (!SharedUtils.IsValidSmallDateTime(_Maintenance.WorkDate))
                {
                    MessageBox.Show(this, "Please enter a valid date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                if (_Maintenance.Crew.Equals(""))
                {
                    MessageBox.Show("Please enter an crew member(s) Name.  It is left empty.", "Condition Undefined", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                if (_Maintenance.WorkType.ToString() == "Undefined")
                {
                    MessageBox.Show(this, CHOOSE_WORK, "Work Type Undefined", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                using (DbConnection conn = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                {
                    conn.Open();
                    Int32 existOld = -99;
                    if (source == "Add")
                    {
                        var existCount = Inline.GetScalar(conn, "Select Count(*) as rowcnt from GRAIL_Maintenance Where GrailID=@grailID and WorkDate=@date",
                            "@grailID", ((GuardrailLocation)_Guardrail).ID,
                            "@date", _Maintenance.WorkDate);
                        existOld = (existCount == null || existCount == DBNull.Value ? 0 : Convert.ToInt32(existCount));
                    }
                    else if (source == "Edit")
                    {
                        var existCount = Inline.GetScalar(conn, "Select Count(*) as rowcnt from GRAIL_Maintenance Where GrailID=@grailID and WorkDate=@date and ID<>@ID",
                            "@grailID", ((GuardrailLocation)_Guardrail).ID,
                            "@date", _Maintenance.WorkDate, "@ID", _Maintenance.ID);
                        existOld = (existCount == null || existCount == DBNull.Value ? 0 : Convert.ToInt32(existCount));
                    }
                    conn.Close();

                    // Only a positive count blocks the save. With a source other than "Add" or
                    // "Edit", existOld stays -99, which this test lets through.
                    if (existOld > 0)
                    {
                        MessageBox.Show(this, DATE_EXISTS, "Maintenance Item Exists with this Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new GuardrailOMException("Failed preparing to save Guardrail maintenance to the database.", ex);
            }

            return true;
        }

        private void SaveNewMaintenance()
        {
            using (DbConnection conn = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                try
                {
                    List<IDbDataParameter> outputParams = new List<IDbDataParameter>();
                    SqlParameter param = new SqlParameter("@ID", SqlDbType.Int);
                    param.Direction = ParameterDirection.Output;
                    outputParams.Add(param);
                    // Each lookup ID is turned into a byte by going through text. An ID of 12
                    // becomes 12, while one outside 0 to 255 fails TryParse and sends 0.
                    Byte.TryParse(_Maintenance.WorkType.ID.ToString(), out byte WorkType);
                    Byte.TryParse(_Maintenance.WorkReason.ID.ToString(), out byte WorkReason);
                    Byte.TryParse(_Maintenance.WorkAuth.ID.ToString(), out byte WorkAuth);
                    Procs.ExecuteNonQueryWithOutput(conn, "GRAILMaintenance_Insert",
                                                            outputParams,
                                                            "@GrailID", ((GuardrailLocation)_Guardrail).ID,
                                                            "@WorkDate", _Maintenance.WorkDate,
                                                            "@Crew", _Maintenance.Crew,
                                                            "@WorkType", WorkType,
                                                            "@WorkReason", WorkReason,
                                                            "@WorkAuth", WorkAuth,
                                                            "@Memo", _Maintenance.Memo);
                    Int64 newID = (int)param.Value;
                    conn.Close();
                    if (newID < 0)
                    {
                        MessageBox.Show(this, "Maintenance not saved", "Maintenance Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    throw new GuardrailOMException("Failed saving Guardrail maintenance to the database.", ex);
                }
            }
        }
        #endregion

        #region Form Life Cycle
        /// <summary>
        /// When disposing from code, releases the designer's component container, then lets the
        /// base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer layout: a TableLayoutPanel filling the form, where the grid spans both columns
        /// of the stretching first row and Save and Cancel sit in the second row, anchored right.
        /// Cancel carries DialogResult.Cancel, so it also closes a modal dialog. The grid's
        /// PropertyChanged event and both Click handlers are wired here, which is why the
        /// constructor calls this first.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._Cancel = new System.Windows.Forms.Button();
            this._Save = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Cancel, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._Save, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(304, 357);
            this._TableLayoutPanel.TabIndex = 10;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Focus;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(298, 318);
            this._SmartPropertyGrid.TabIndex = 4;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Tab;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ShowOverflowOnFocus;
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            // 
            // _Cancel
            // 
            this._Cancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Cancel.Location = new System.Drawing.Point(226, 327);
            this._Cancel.Name = "_Cancel";
            this._Cancel.Size = new System.Drawing.Size(75, 27);
            this._Cancel.TabIndex = 7;
            this._Cancel.Text = "Cancel";
            this._Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Cancel.UseVisualStyleBackColor = true;
            this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
            // 
            // _Save
            // 
            this._Save.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Save.Location = new System.Drawing.Point(145, 327);
            this._Save.Name = "_Save";
            this._Save.Size = new System.Drawing.Size(75, 27);
            this._Save.TabIndex = 8;
            this._Save.Text = "Save";
            this._Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Save.UseVisualStyleBackColor = true;
            this._Save.Click += new System.EventHandler(this._Save_Click);
            // 
            // ActivityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 357);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivityForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Activity Form";
            this._TableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
    }
}
