/*
 * Shows a dialog that adds or edits either a maintenance record or a work order for one point
 * mark, with the fields laid out as rows of a SmartPropertyGrid. The constructor and its
 * ActivityFormLoad value decide how the grid is built: edit modes bind rows to a loaded
 * Maintenance or WorkOrder and begin an edit on it, maintenance add binds to a new Maintenance,
 * and work order add creates free-standing managed rows with default values. Later steps find rows
 * by the negative ids of the two private enums, so the populate, validate and save methods must
 * agree on those ids. On Save the same ActivityFormLoad value picks a validator and then commits
 * the edit, inserts a maintenance row with an inline SQL statement, or inserts a work order
 * through a stored procedure; a failed validation leaves the dialog open. The PropertyChanged
 * handler keeps the Completed Date row in step with Status and caps work dates.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Data.SqlClient;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.PointPMark.OM;

using VisualHint.SmartPropertyGrid;

using DALRINOR;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Entity.Core.OM;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.PointPMark
{
    internal partial class ActivityForm : RSLDCBaseForm
    {
        #region Private Enums

        /// <summary>
        /// Grid row ids for the maintenance rows; SaveNewMaintenance,
        /// ValidateScheduledMaintenanceData and the workOrder constructor look rows up with
        /// FindProperty using these values.
        /// </summary>
        private enum MaintenanceFields
        {
            MaintenanceInformation = -1,
            Date = -2,
            Crew = -3,
            WorkType = -4,
            Memo = -5
        }

        /// <summary>
        /// Grid row ids for the work order rows. PopulateWorkOrderDataNew gives every row one of
        /// these ids, and its root category uses the literal -1, which is the same value as
        /// WorkOrderInformation.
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

        #endregion

        #region Private Fields

        /// <summary>
        /// Chosen once in the constructor; it decides which branch of the Save handler runs and
        /// whether the PropertyChanged handler applies the Status rule.
        /// </summary>
        private ActivityFormLoad _FormType;

        /// <summary>
        /// The point mark the activity belongs to; its ID is the foreign key in both inserts and in
        /// the lookups of existing records.
        /// </summary>
        private PointMark _PointMark;

        /// <summary>
        /// Set only by the two maintenance populate methods; it stays null in work order modes and
        /// is null in edit mode when the record is not found.
        /// </summary>
        private Maintenance _Maintenance;

        /// <summary>
        /// Set by PopulateWorkOrderDataExisting, and also after a successful insert in
        /// SaveNewWorkOrder, where the new record is read back into it.
        /// </summary>
        private WorkOrder _WorkOrder;
        
        /// <summary>
        /// Background used to mark the Crew row; the work order rows that ValidateWorkOrderData
        /// checks are marked with the same color literal.
        /// </summary>
        private Color RequiredFldColor = Color.LightGoldenrodYellow;

        #endregion

        #region constructors

        /// <summary>
        /// The grid is set up here for the two add modes only; the edit modes are filled by the
        /// constructor that takes an id, which runs after this one.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, PointMark pointMark)
        {
            InitializeComponent();
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.save;
            // The style must be applied before any rows are appended by the populate calls below.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _PointMark = pointMark;
            _FormType = eFormType;

            // Edit modes and ScheduledMaintenanceEdit fall through this switch, so the grid stays
            // empty until a chained constructor fills it.
            switch (eFormType)
            {
                case ActivityFormLoad.MaintenanceAdd:
                    PopulateMaintenanceDataNew();
                    break;

                case ActivityFormLoad.WorkOrderAdd:
                    PopulateWorkOrderDataNew();
                    break;
            }
        }

        /// <summary>
        /// Chains to the base constructor, which leaves the grid empty for edit modes, then loads
        /// the record with this id under the point mark and binds it.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, PointMark pointMark, int id) : this(eFormType, pointMark)
        {
            switch (eFormType)
            {
                case ActivityFormLoad.MaintenanceEdit:
                    PopulateMaintenanceDataExisting(pointMark.ID, id);
                    break;

                case ActivityFormLoad.WorkOrderEdit:
                    PopulateWorkOrderDataExisting(pointMark.ID, id);
                    break;
            }
        }

        /// <summary>
        /// Builds a maintenance entry from a finished work order: the chained constructor has
        /// already appended the maintenance rows, so the Date and Memo rows exist and can be found
        /// by id.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, PointMark pointMark, WorkOrder workOrder) : this(eFormType, pointMark)
        {
            // For any other form type the work order argument is ignored and the form behaves as
            // the two-argument constructor.
            if (eFormType == ActivityFormLoad.MaintenanceAdd)
            {
                //Set date
                _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Date).Property.Value.SetValue(workOrder.DateCompleted);

                //set Memo with work order info
                PropertyEnumerator p = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Memo);
                // The Memo row gets the three-line multiline look so the three lines of work order
                // text below are visible.
                p.Property.Look = new PropertyMultilineEditLook();
                p.Property.HeightMultiplier = 3;
                // Example: UserWorkOrderID "A12", short description "Sign" and assignee "Crew 2"
                // give three lines "Work Order: A12", "Description: Sign", "Assigned To: Crew 2".
                p.Property.Value.SetValue("Work Order: " + workOrder.UserWorkOrderID.ToString() + Environment.NewLine +
                                          "Description: " + workOrder.DescriptionShort + Environment.NewLine +
                                          "Assigned To: " + workOrder.AssignedTo);
            }
        }

        #endregion

    #region Event Handlers
        /// <summary>
        /// The designer gives this button DialogResult.Cancel and makes it the form's CancelButton,
        /// so Escape also ends up here.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// The designer makes this button the AcceptButton. Each branch validates first and returns
        /// early on failure, leaving the dialog open with the user's input intact.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                switch (_FormType)
                {
                    // The Maintenance was bound to the grid and put in edit mode by
                    // PopulateMaintenanceDataExisting, so EndEdit commits the values the user
                    // typed into it.
                    case ActivityFormLoad.MaintenanceEdit:
                        {
                            if (!ValidateMaintenanceData())
                                return;

                            // Unlike the work order edit branch, this branch closes without
                            // setting DialogResult to OK.
                            _Maintenance.EndEdit();
                            Close();
                        }
                        break;

                    case ActivityFormLoad.MaintenanceAdd:
                        {
                            if (!ValidateMaintenanceData())
                                return;

                            SaveNewMaintenance();
                        }
                        break;

                    // No constructor populates the grid for this mode; the branch validates the
                    // Date row and then saves the whole point mark.
                    case ActivityFormLoad.ScheduledMaintenanceEdit:
                        {
                            if (!ValidateScheduledMaintenanceData())
                                return;

                            _PointMark.Save();
                            Close();
                        }
                        break;

                    // Mirrors the maintenance edit branch, but sets DialogResult.OK so the caller
                    // can tell the edit was committed.
                    case ActivityFormLoad.WorkOrderEdit:
                        {
                            if (!ValidateWorkOrderData())
                                return;

                            _WorkOrder.EndEdit();
                            this.DialogResult = DialogResult.OK;
                            this.Close();
                        }
                        break;

                    // SaveNewWorkOrder sets DialogResult and closes only when the stored procedure
                    // returns a non-negative id.
                    case ActivityFormLoad.WorkOrderAdd:
                        {
                            if (!ValidateWorkOrderData())
                                return;

                            SaveNewWorkOrder();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, the database or EndEdit is shown to the user and
                // the dialog stays open.
                CommonUtils.DisplayException(ex, this);
            }
            return;
        }

        /// <summary>
        /// Runs after each edit of a grid row; it handles two independent rules, one for work order
        /// Status and one for a property named WorkDate.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                // On a work order, the Completed Date row is shown only while Status is
                // Completed.
                if ((_FormType == ActivityFormLoad.WorkOrderAdd || _FormType == ActivityFormLoad.WorkOrderEdit) && e.PropertyEnum.Property.Id == (int)WorkOrderFields.Status)
                {
                    // When Status turns to Completed and the completed date still holds the
                    // 1900-01-01 placeholder from PopulateWorkOrderDataNew, it becomes today.
                    // Hiding the row again does not reset it, so Completed then back to Scheduled
                    // keeps today's date and SaveNewWorkOrder sends it.
                    PropertyEnumerator completed = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
                    bool isCompleted = (StatusWorkOrder)e.PropertyEnum.Property.Value.GetValue() == StatusWorkOrder.Completed;
                    if (isCompleted && ((DateTime)completed.Property.Value.GetValue()).Year <= 1900)
                        completed.Property.Value.SetValue(DateTime.Today);
                    _SmartPropertyGrid.ShowProperty(completed, isCompleted);
                }

                // The date check below reacts only to a property named "WorkDate". Work order
                // dates have other names and are not checked here.
                if (e.PropertyEnum.Property.Name.CompareTo("WorkDate") == 0)
                {
                    DateTime workDate = ((DateTime)e.PropertyEnum.Property.Value.GetValue());
                    // 2079-06-06 is the last day SQL Server's smalldatetime type can hold, which
                    // is the type SaveNewWorkOrder uses for its date parameters.
                    DateTime maxAllowableDate = new DateTime(2079, 6, 6);
                    string maxDateMessage = "Date Exceeds Max date.  Set to max date?";
                    string maxDateCaption = "Invalid Date Entered";

                    // The date is compared field by field. Example: 2080-01-01 fails on the year,
                    // 2079-07-01 on the month and 2079-06-07 on the day, while 2079-06-06 passes.
                    // On a failure OK sets the cap and Cancel sets today.
                    if (workDate.Year > maxAllowableDate.Year)
                    {
                        if (MessageBox.Show(maxDateMessage, maxDateCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            e.PropertyEnum.Property.Value.SetValue(DateTime.Today);
                        }
                        else
                        {
                            e.PropertyEnum.Property.Value.SetValue(maxAllowableDate);
                        }
                    }
                    else if (workDate.Year == maxAllowableDate.Year)
                    {
                        // if its the max year but is a higher month
                        if (workDate.Month > maxAllowableDate.Month)
                        {
                            if (MessageBox.Show(maxDateMessage, maxDateCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                            {
                                e.PropertyEnum.Property.Value.SetValue(DateTime.Today);
                            }
                            else
                            {
                                e.PropertyEnum.Property.Value.SetValue(maxAllowableDate);
                            }
                        }
                        // if its the max year and max month but is higher day
                        else if (workDate.Month == maxAllowableDate.Month && workDate.Day > maxAllowableDate.Day)
                        {
                            if (MessageBox.Show(maxDateMessage, maxDateCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                            {
                                e.PropertyEnum.Property.Value.SetValue(DateTime.Today);
                            }
                            else
                            {
                                e.PropertyEnum.Property.Value.SetValue(maxAllowableDate);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            return;
        }
    #endregion

    #region Implementation

        /// <summary>
        /// Builds the maintenance rows bound to _Maintenance, so the caller must assign
        /// _Maintenance first; the edits go straight into that object.
        /// </summary>
        private void PopulateMaintenanceData()
        {
            string propertyName;

            // Get friendly name of object
            DisplayNameAttribute displayNameAttribute = Attribute.GetCustomAttributes(typeof(Maintenance)).OfType<DisplayNameAttribute>().FirstOrDefault();
            string strFriendly = displayNameAttribute == null
                ? typeof(Maintenance).Name
                : displayNameAttribute.DisplayName;
            strFriendly = strFriendly + "s";

            // The root category takes the maintenance record's ID as its id, and every row below
            // is appended under it.
            PropertyEnumerator Root = _SmartPropertyGrid.AppendRootCategory(_Maintenance.ID, "Maintenance Information");

            // The helper reads the lambda's member and returns the row label and the bound
            // property name through the two out values, which the next call uses.
            SharedUtils.SmartPropertyGridInformation(out strFriendly, out propertyName, (Expression<Func<object>>)(() => _Maintenance.WorkDate));
            _SmartPropertyGrid.AppendProperty(Root, (int)MaintenanceFields.Date, strFriendly, _Maintenance, propertyName, "Date of maintenance");

            SharedUtils.SmartPropertyGridInformation(out strFriendly, out propertyName, (Expression<Func<object>>)(() => _Maintenance.Crew));
            // Crew is the only maintenance row given the required-field color.
            _SmartPropertyGrid.AppendProperty(Root, (int)MaintenanceFields.Crew, strFriendly, _Maintenance, propertyName, "Person or people doing the maintenance").Property.BackColor = RequiredFldColor;

            // The work type row is bound to the WorkType property by its literal name and shows
            // the values of the work type lookup as its choices.
            _SmartPropertyGrid.AppendProperty(Root,
                                              (int)MaintenanceFields.WorkType,
                                              "Work Type",
                                              _Maintenance,
                                              "WorkType",
                                              "Type of maintenance needed",
                                              new PropertyValueDisplayedAsAttribute(false, ((EnhancedLookup<WorkTypeLookupValue>)Lookups.WorkTypeLookup).ToArray()));

            SharedUtils.SmartPropertyGridInformation(out strFriendly, out propertyName, (Expression<Func<object>>)(() => _Maintenance.Memo));

            // Memo uses a text box editor with a three-line look so longer text can be typed and
            // read.
            PropertyEnumerator p = _SmartPropertyGrid.AppendProperty(Root,
                                                                     (int)MaintenanceFields.Memo,
                                                                     strFriendly,
                                                                     _Maintenance,
                                                                     propertyName,
                                                                     "Any additional detail pertaining to the maintenance",
                                                                     new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            p.Property.Look = new PropertyMultilineEditLook();
            p.Property.HeightMultiplier = 3;

            // Expanding the root and fitting the label column happen after all rows exist, so
            // every label is measured.
            _SmartPropertyGrid.ExpandProperty(Root, true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Loads the maintenance record by its id within the point mark. If none is found the grid
        /// only shows a "Maintenance Not Found" category and no rows are bound.
        /// </summary>
        private void PopulateMaintenanceDataExisting(int pointMarkID, int maintenanceID)
        {
            this.Text = "Edit Maintenance";
            _Maintenance = Maintenance.GetMaintenance(maintenanceID, pointMarkID);
            if (_Maintenance == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Maintenance Not Found");
                return;
            }

            // BeginEdit must happen before binding so the Save handler's EndEdit has an open edit
            // to commit.
            _Maintenance.BeginEdit();

            PopulateMaintenanceData();
        }

        /// <summary>
        /// Binds to a fresh Maintenance so the rows have a bound object; SaveNewMaintenance reads
        /// the values back from the grid rows rather than from this object.
        /// </summary>
        private void PopulateMaintenanceDataNew()
        {
            this.Text = "Add Maintenance";
            _Maintenance = new Maintenance();

            PopulateMaintenanceData();
        }

        /// <summary>
        /// Same pattern as the maintenance edit path: load by id within the point mark, open an
        /// edit, and bind each row to a WorkOrder property by its literal name.
        /// </summary>
        private void PopulateWorkOrderDataExisting(int pointMarkID, int WOID)
        {
            this.Text = "Edit Work Order";
            _WorkOrder = WorkOrder.GetWorkOrder(WOID, pointMarkID);

            if (_WorkOrder != null)
            {
                _WorkOrder.BeginEdit();

                PropertyEnumerator Root = _SmartPropertyGrid.AppendRootCategory(_WorkOrder.ID, "Work Order Information");
                // The four rows given the required color here are the four that
                // ValidateWorkOrderData checks.
                PropertyEnumerator p = _SmartPropertyGrid.AppendProperty(Root, (int)WorkOrderFields.UserWorkOrderID, "Work Order ID", _WorkOrder, "UserWorkOrderID", "");
                p.Property.BackColor = Color.LightGoldenrodYellow;
                p = _SmartPropertyGrid.AppendProperty(Root, (int)WorkOrderFields.EnteredDate, "Entered Date", _WorkOrder, "DateEntered", "");
                p.Property.BackColor = Color.LightGoldenrodYellow;

                p = _SmartPropertyGrid.AppendProperty(Root,
                                                      (int)WorkOrderFields.Activity,
                                                      "Activity",
                                                      _WorkOrder,
                                                      "Activity",
                                                      "",
                                                      new PropertyValueDisplayedAsAttribute(false, ((EnhancedLookup<ActivityLookupValue>)Lookups.ActivityLookup).ToArray()));
                p.Property.BackColor = Color.LightGoldenrodYellow;
                p = _SmartPropertyGrid.AppendProperty(Root, (int)WorkOrderFields.Status, "Status", _WorkOrder, "Status", "");

                p = _SmartPropertyGrid.AppendProperty(Root, (int)WorkOrderFields.CompletedDate, "Completed Date", _WorkOrder, "DateCompleted", "");
                // Completed Date is shown only for completed work orders; the PropertyChanged
                // handler shows or hides it when Status changes.
                if (_WorkOrder.Status != StatusWorkOrder.Completed)
                    _SmartPropertyGrid.ShowProperty(p, false);

                // These rows take the record's ID rather than a WorkOrderFields value, so
                // FindProperty with Priority, AssignedTo, AuthorizedBy, WorkDetails or Comments
                // does not reach them in edit mode; saving goes through the bound WorkOrder
                // instead.
                p = _SmartPropertyGrid.AppendProperty(Root, _WorkOrder.ID, "Priority", _WorkOrder, "Priority", "");
                p = _SmartPropertyGrid.AppendProperty(Root, _WorkOrder.ID, "Assigned To", _WorkOrder, "AssignedTo", "");
                p = _SmartPropertyGrid.AppendProperty(Root, _WorkOrder.ID, "Authorized By", _WorkOrder, "AuthorizedBy", "");

                p = _SmartPropertyGrid.AppendProperty(Root, (int)WorkOrderFields.ShortDesc, "Short Desc.", _WorkOrder, "DescriptionShort", "");
                p.Property.BackColor = Color.LightGoldenrodYellow;
                p = _SmartPropertyGrid.AppendProperty(Root, _WorkOrder.ID, "Work Details", _WorkOrder, "Description", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                p.Property.Look = new PropertyMultilineEditLook();
                p.Property.HeightMultiplier = 3;
                p = _SmartPropertyGrid.AppendProperty(Root, _WorkOrder.ID, "Worker Comments", _WorkOrder, "Comments", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                p.Property.Look = new PropertyMultilineEditLook();
                p.Property.HeightMultiplier = 3;
            }
            else
            {
                // With only this category in the grid, ValidateWorkOrderData finds no Work Order
                // ID row, shows its "Unable to locate" message and returns false, so Save does
                // nothing.
                _SmartPropertyGrid.AppendRootCategory(0, "Work Order Not Found");
            }

            // Runs for both outcomes so the found or not-found category is expanded and labels are
            // fitted.
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Creates managed rows that hold their own values instead of binding to an object;
        /// SaveNewWorkOrder reads every one of them back by its WorkOrderFields id.
        /// </summary>
        private void PopulateWorkOrderDataNew()
        {
            this.Text = "Add Work Order";

            PropertyEnumerator Root = _SmartPropertyGrid.AppendRootCategory(-1, "Work Order Information");
            // Work Order ID starts empty, which ValidateWorkOrderData rejects until the user types
            // one.
            PropertyEnumerator p = _SmartPropertyGrid.AppendManagedProperty(Root, (int)WorkOrderFields.UserWorkOrderID, "Work Order ID", typeof(string), "", "");
            p.Property.BackColor = Color.LightGoldenrodYellow;
            p = _SmartPropertyGrid.AppendManagedProperty(Root, (int)WorkOrderFields.EnteredDate, "Entered Date", typeof(DateTime), DateTime.Today, "");
            p.Property.BackColor = Color.LightGoldenrodYellow;

            // Activity starts at the lookup entry with ID 0, which ValidateWorkOrderData rejects,
            // so the user must pick a real activity.
            p = _SmartPropertyGrid.AppendManagedProperty(Root,
                                                         (int)WorkOrderFields.Activity,
                                                         "Activity",
                                                         typeof(ActivityLookupValue),
                                                         ((Lookup<ActivityLookupValue>)Lookups.ActivityLookup).GetByID(0),
                                                         "",
                                                         new PropertyValueDisplayedAsAttribute(false, ((EnhancedLookup<ActivityLookupValue>)Lookups.ActivityLookup).ToArray()));
            p.Property.BackColor = Color.LightGoldenrodYellow;
            // A new work order starts as Scheduled, which keeps the Completed Date row hidden
            // until Status becomes Completed.
            p = _SmartPropertyGrid.AppendManagedProperty(Root, (int)WorkOrderFields.Status, "Status", typeof(StatusWorkOrder), StatusWorkOrder.Scheduled, "");

            // 1900-01-01 is the placeholder for "not completed"; the PropertyChanged handler and
            // the date checks treat any year of 1900 or earlier as unset.
            DateTime minDate = new DateTime(1900, 01, 01, 00, 00, 00);
            p = _SmartPropertyGrid.AppendManagedProperty(Root, (int)WorkOrderFields.CompletedDate, "Completed Date", typeof(DateTime), minDate, "");
            _SmartPropertyGrid.ShowProperty(p, false);

            p = _SmartPropertyGrid.AppendManagedProperty(Root, (int)WorkOrderFields.Priority, "Priority", typeof(PriorityWorkOrder), PriorityWorkOrder.Low, "");
            p = _SmartPropertyGrid.AppendManagedProperty(Root, (int)WorkOrderFields.AssignedTo, "Assigned To", typeof(string), "", "");
            p = _SmartPropertyGrid.AppendManagedProperty(Root, (int)WorkOrderFields.AuthorizedBy, "Authorized By", typeof(string), "", "");

            p = _SmartPropertyGrid.AppendManagedProperty(Root, (int)WorkOrderFields.ShortDesc, "Short Desc.", typeof(string), "", "");
            p.Property.BackColor = Color.LightGoldenrodYellow;
            p = _SmartPropertyGrid.AppendManagedProperty(Root, (int)WorkOrderFields.WorkDetails, "Work Details", typeof(string), "", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            p.Property.Look = new PropertyMultilineEditLook();
            p.Property.HeightMultiplier = 3;
            p = _SmartPropertyGrid.AppendManagedProperty(Root, (int)WorkOrderFields.Comments, "Worker Comments", typeof(string), "", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));

            p.Property.Look = new PropertyMultilineEditLook();
            p.Property.HeightMultiplier = 3;

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Reads the maintenance rows by id, inserts one row for the point mark with named
        /// parameters, then closes with DialogResult.OK.
        /// </summary>
        private void SaveNewMaintenance()
        {
            DateTime date = (DateTime)_SmartPropertyGrid.FindProperty((int)MaintenanceFields.Date).Property.Value.GetValue();
            // Keeps only the date part, so a value of 2024-03-05 14:30 is stored as 2024-03-05
            // 00:00.
            date = date.Date;

            string crew = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Crew).Property.Value.GetValue().ToString();
            var workType = (WorkTypeLookupValue)_SmartPropertyGrid.FindProperty((int)MaintenanceFields.WorkType).Property.Value.GetValue();

            PropertyEnumerator p = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Memo);
            p.Property.Look = new PropertyMultilineEditLook();
            p.Property.HeightMultiplier = 3;
            string memo = (string)p.Property.Value.GetValue();

            string strCommand = @"INSERT INTO dbo.PMARK_Maintenance ([PMarkID], [WorkDate], [WorkType], [Crew], [Memo]) 
                                                                                       VALUES (@PMarkID, @WorkDate, @WorkType, @Crew, @Memo)";

            // The trailing arguments are name and value pairs matched to the SQL by parameter
            // name, so their order here need not follow the column order; the work type is stored
            // by its lookup ID.
            DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, strCommand, "@PMarkID", _PointMark.ID, "@WorkDate", date, "@Crew", crew, "@WorkType", workType.ID, "@Memo", memo);

            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Collects the managed rows from PopulateWorkOrderDataNew, calls the insert stored
        /// procedure, and reads the new record's id from its output parameter.
        /// </summary>
        private void SaveNewWorkOrder()
        {
            string userWorkOrderID = string.Empty;
            string shortDesc = string.Empty;
            ActivityLookupValue activity = null;

            // Activity, Work Order ID and Short Desc are read behind null checks; the rows after
            // them are read without one and depend on PopulateWorkOrderDataNew having appended
            // every WorkOrderFields row.
            PropertyEnumerator p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Activity);
            if (p != null)
            {
                activity = ((ActivityLookupValue)p.Property.Value.GetValue());
            }

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.UserWorkOrderID);
            if (p != null)
            {
                userWorkOrderID = ((string)p.Property.Value.GetValue());
            }

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.ShortDesc);
            if (p != null)
            {
                shortDesc = ((string)p.Property.Value.GetValue());
            }

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AssignedTo);
            string assignedTo = ((string)p.Property.Value.GetValue());

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AuthorizedBy);
            string authBy = ((string)p.Property.Value.GetValue());

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Comments);
            string workerComments = ((string)p.Property.Value.GetValue());

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.WorkDetails);
            string description = ((string)p.Property.Value.GetValue());

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
            DateTime completedDate = (DateTime)p.Property.Value.GetValue();

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.EnteredDate);
            DateTime enteredDate = (DateTime)p.Property.Value.GetValue();

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Priority);
            PriorityWorkOrder priority = (PriorityWorkOrder)p.Property.Value.GetValue();

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Status);
            StatusWorkOrder status = (StatusWorkOrder)p.Property.Value.GetValue();

            long LineId = 0;

            // The connection string comes from the global connection info cast to SQL Server
            // connection info; both the connection and the command are disposed by the using
            // blocks.
            using (SqlConnection myConnection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                myConnection.Open();

                using (SqlCommand oCmd = myConnection.CreateCommand())
                {
                    oCmd.CommandType = CommandType.StoredProcedure;
                    oCmd.CommandText = "PMarkPointWorkOrder_Insert";
                    oCmd.Parameters.Add("@PointMarkID", SqlDbType.Int).Value = _PointMark.ID;
                    // activity.ID is not zero here because ValidateWorkOrderData ran before this
                    // method. Status and Priority are passed as enum values with SmallInt types.
                    oCmd.Parameters.Add("@Activity", SqlDbType.TinyInt).Value = activity.ID;
                    oCmd.Parameters.Add("@Status", SqlDbType.SmallInt).Value = status;
                    oCmd.Parameters.Add("@Priority", SqlDbType.SmallInt).Value = priority;
                    oCmd.Parameters.Add("@EnteredDate", SqlDbType.SmallDateTime).Value = enteredDate.Date;
                    // A work order that was never marked Completed sends the 1900-01-01
                    // placeholder, which is the smallest value smalldatetime can hold.
                    oCmd.Parameters.Add("@ComplDate", SqlDbType.SmallDateTime).Value = completedDate.Date;
                    oCmd.Parameters.Add("@ShortDesc", SqlDbType.VarChar, 80).Value = shortDesc;
                    oCmd.Parameters.Add("@Description", SqlDbType.Text).Value = description;
                    oCmd.Parameters.Add("@WorkAuthBy", SqlDbType.VarChar, 50).Value = authBy;
                    oCmd.Parameters.Add("@AssignedTo", SqlDbType.VarChar, 50).Value = assignedTo;
                    oCmd.Parameters.Add("@WorkerComments", SqlDbType.Text).Value = workerComments;
                    oCmd.Parameters.Add("@UserWorkOrderID", SqlDbType.VarChar, 25).Value = userWorkOrderID;
                    // The stored procedure returns the new record's id through this output
                    // parameter, read after ExecuteNonQuery.
                    SqlParameter oLineID = new SqlParameter("@ID", System.Data.SqlDbType.Int);
                    oLineID.Direction = ParameterDirection.Output;
                    oCmd.Parameters.Add(oLineID);

                    oCmd.ExecuteNonQuery();

                    // The output value is parsed from its string form; a null output would raise
                    // an exception that the Save handler displays.
                    LineId = int.Parse(oCmd.Parameters["@ID"].Value.ToString());
                }

                myConnection.Close();
            }

            // A negative id is taken as a failed insert: the user is told and the dialog stays
            // open with the entered values.
            if (LineId < 0)
            {
                MessageBox.Show(this, "Work Order not saved", "Work Order Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                int WOID;
                // Narrows the long id to an int by way of its string form; the value came from an
                // Int output parameter, so it fits.
                int.TryParse(LineId.ToString(), out WOID);

                // Reloads the stored record into _WorkOrder so the form holds the saved version,
                // including any values set by the database.
                _WorkOrder = WorkOrder.GetWorkOrder(WOID, _PointMark.ID);
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private bool ValidateMaintenanceData()
        {
            return true;
        }

        /// <summary>
        /// Checks that the Date row holds a parseable date after 1900; the value goes through its
        /// string form, so an empty or unparseable value fails the same way as the placeholder
        /// date.
        /// </summary>
        private bool ValidateScheduledMaintenanceData()
        {
            string value = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Date).Property.Value.GetValue().ToSafeString();

            DateTime date;
            // Example: 1900-01-01 has year 1900, so it fails the year check and the user is asked
            // to choose a date.
            if (value.IsNullOrEmpty() || !DateTime.TryParse(value, out date) || date.Year <= 1900)
            {
                MessageBox.Show(this, "Please choose a valid date.", "Choose Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the four required work order rows in order (ID, entered date, activity, short
        /// description); the first failure shows its own message and returns false.
        /// </summary>
        private bool ValidateWorkOrderData()
        {
            PropertyEnumerator p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.UserWorkOrderID);
            if (p != null)
            {
                string state = (string)p.Property.Value.GetValue();
                // An empty string fails; the check depends on the row value being a string, which
                // both populate methods provide.
                if (state.Length == 0)
                {
                    MessageBox.Show(this, "Please enter a Work Order ID.", "Enter Work Order ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.EnteredDate);
            string value = p.Property.Value.GetValue().ToSafeString();

            DateTime date;
            // Same rule as the scheduled maintenance check: a missing, unparseable, or year 1900
            // or earlier entered date is rejected.
            if (value.IsNullOrEmpty() || !DateTime.TryParse(value, out date) || date.Year <= 1900)
            {
                MessageBox.Show(this, "Please choose a valid date.", "Choose Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Activity);
            if (p != null)
            {
                ActivityLookupValue activity = (ActivityLookupValue)p.Property.Value.GetValue();
                // ID 0 is the default entry put in the Activity row by PopulateWorkOrderDataNew,
                // so it counts as no choice made.
                if (activity.ID == 0)
                {
                    MessageBox.Show(this, "Please choose an Activity.", "Choose Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            p = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.ShortDesc);
            if (p != null)
            {
                string desc = (string)p.Property.Value.GetValue();
                if (desc.Length == 0)
                {
                    MessageBox.Show(this, "Please enter a Short Description.", "Enter Short Description", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }
    #endregion
    }//End class
}//end namespace
