/*
 * Adds or edits one inspection, maintenance record or work order for a single sign support, laid
 * out as rows of a SmartPropertyGrid. The constructor overload and the ActivityFormLoad value
 * decide which Populate method builds the rows, and later overloads fill defaults into rows the
 * base constructor already built. Edit modes bind rows to a loaded business object between
 * BeginEdit and EndEdit or CancelEdit. Add modes keep their values in the grid and write them
 * through stored procedures on Save. Rows are found again by integer id: negative enum values for
 * fixed fields and sign IDs for per-sign rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using static VELVATEC.Roadsoft.Sign.PCL.OM.DAL;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
    /// Modal form whose behaviour is keyed by _FormType throughout. The constructors, the Save and
    /// Cancel buttons and the grid handlers each switch on it, so a new ActivityFormLoad value
    /// needs a case in each of them. Without those cases the form shows an empty grid and Save does
    /// nothing.
    /// </summary>
    internal class ActivityForm : RSLDCBaseForm
    {
        #region Private Fields

        /// <summary>
        /// _Inspection and _Maintenance are set only by the edit populate methods. The Save and
        /// Cancel handlers for InspectionEdit and MaintenanceEdit call methods on them directly, so
        /// those modes must come through the id overload that loads them.
        /// </summary>
        private Inspection _Inspection;
        private Maintenance _Maintenance;
        /// <summary>
        /// Loaded from the caller in WorkOrderEdit and replaced by a fresh GetWorkOrder load after
        /// each successful work order save; it can also be assigned through the WorkOrder property.
        /// </summary>
        private WorkOrder _WorkOrder;
        /// <summary>
        /// Status of the work order when the edit layout was built. UpdateInstallDate compares it
        /// with the saved status, so install dates change only when an order first moves into
        /// Closed. Add mode never assigns it.
        /// </summary>
        private StatusWorkOrder _WorkOrderPreviousStatus;
        /// <summary>
        /// Last text composed by the memo buttons. PopulateWorkOrderDataNew seeds Work Details from
        /// it, and at that point it is still empty because the base constructor runs before any
        /// button can be clicked.
        /// </summary>
        private string _LongDescription = "";

        /// <summary>
        /// Chosen once in the base constructor and never changed; every mode-dependent handler
        /// reads it.
        /// </summary>
        private ActivityFormLoad _FormType;
        /// <summary>
        /// Signs of the support. Archived signs are skipped whenever rows are built, so a per-sign
        /// row exists only for a sign whose ArchiveInd is false.
        /// </summary>
        private IList<Sign.PCL.OM.Sign> _Signs;

        private int _SupportID;
        /// <summary>
        /// _ActivityDate and _Crew are written only by SaveNewMaintenance after its inserts. The
        /// caller can read them back through ActivityDate and Crew once the dialog returns.
        /// </summary>
        private DateTime _ActivityDate;
        private string _Crew;
        /// <summary>
        /// Background colour for rows that the save checks treat as required. It only marks the row
        /// and enforces nothing by itself.
        /// </summary>
        private Color _RequiredColor = Color.LightGoldenrodYellow;

        private IContainer components;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private Button _CancelButton;
        private Button _SaveButton;
        private TableLayoutPanel _TableLayoutPanel;

        /// <summary>
        /// Row ids for the inspection grid. FindProperty locates rows by id, so these values must
        /// not equal a sign ID or any other id used in the same grid. Some of them also serve as
        /// root category ids.
        /// </summary>
        private enum InspectionFields
        {
            InspectionInformation = -1,
            Date = -2,
            Obstruction = -3,
            Inspectors = -4,
            NightInspection = -5,
            Memo = -6,
            SupportCondition = -7,
            SignInspection = -8,
        }
        /// <summary>
        /// Row ids for the maintenance grid. AppliesTo is the category holding the Support row and
        /// one row per sign, and SaveNewMaintenance tells the Support row apart by the Support id.
        /// Activity is used only by the edit layout.
        /// </summary>
        private enum MaintenanceFields
        {
            MaintenanceInformation = -1,
            Date = -2,
            Activity = -3,
            Reason = -4,
            Authorization = -5,
            WorkCrew = -6,
            Memo = -7,

            AppliesTo = -8,
            Support = -9,
        }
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
            AppliesTo = -11,
            UserWorkOrderID = -12,
        }

        #endregion
  
        #region Constructors

        /// <summary>
        /// Base constructor that every other overload chains to. It stores the support's signs and
        /// ID and the mode, styles the grid and attaches the hyperlink handler, which Dispose
        /// detaches again. It then builds the empty layout for the three add modes only. For edit
        /// modes the grid stays empty until the chaining overload fills it.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, SupportDetails support)
        {
            InitializeComponent();
            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _SaveButton.Image = Shared.Properties.Resources.accept;
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            this._Signs = support.Signs;
            this._SupportID = support.ID;
            this._FormType = eFormType;
            _SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(_SmartPropertyGrid_HyperLinkPropertyClicked);

            switch (eFormType)
            {
                case ActivityFormLoad.InspectionAdd:
                    PopulateInspectionDataNew();
                    break;
                case ActivityFormLoad.MaintenanceAdd:
                    PopulateMaintenanceDataNew();
                    break;
                case ActivityFormLoad.WorkOrderAdd:
                    PopulateWorkOrderDataNew();
                    break;
            }
        }

        /// <summary>
        /// Only the maintenance modes react. Clicking the Reason row opens the lookup editor for
        /// work reasons, and a row whose Tag is "WorkType" opens it for work types. The matching
        /// lookup is refreshed after the modal dialog returns, so it holds the edited entries.
        /// </summary>
        void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            switch (_FormType)
            {
                case ActivityFormLoad.MaintenanceAdd:
                case ActivityFormLoad.MaintenanceEdit:
                    if (e.PropertyEnum.Property.Id == (int)MaintenanceFields.Reason)
                    {
                        EnhancedLookupTableEditForm.ShowDialogSingleModule(Sign.PCL.OM.Lookups.Instance().ModuleType, Sign.PCL.OM.Lookups.WorkReasonLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
                        Sign.PCL.OM.Lookups.WorkReasonLookup.Refresh();                       
                    }
                    else if (e.PropertyEnum.Property.Tag.ToString().CompareTo("WorkType") == 0)
                    {
                        EnhancedLookupTableEditForm.ShowDialogSingleModule(Sign.PCL.OM.Lookups.Instance().ModuleType, Sign.PCL.OM.Lookups.WorkTypeLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sign]);
                        Sign.PCL.OM.Lookups.WorkTypeLookup.Refresh();
                    }
                    break;
            }   
        }

        /// <summary>
        /// Edit overload for inspections and maintenance; id is the record to load. The base
        /// constructor has already run and added no rows for these modes, so the
        /// Populate...Existing method starts from an empty grid. Any other mode passed here gets
        /// only the base layout.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, SupportDetails support, int id) : this(eFormType, support)
        {
            switch (eFormType)
            {
                case ActivityFormLoad.InspectionEdit:
                    PopulateInspectionDataExisting(id);
                    break;
                case ActivityFormLoad.MaintenanceEdit:
                    PopulateMaintenanceDataExisting(id);
                    break;
            }
        }

        /// <summary>
        /// Add-inspection overload that prefills a new inspection with a crew and a date supplied
        /// by the caller. It relies on the rows the base constructor built for InspectionAdd. For
        /// any other mode it adds nothing to that layout.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, SupportDetails support, string crew, DateTime activityDate) : this(eFormType, support)
        {
            switch (eFormType)
            {
                case ActivityFormLoad.InspectionAdd:
                    _SmartPropertyGrid.FindProperty((int)InspectionFields.Inspectors).Property.Value.SetValue(crew);
                    _SmartPropertyGrid.FindProperty((int)InspectionFields.Date).Property.Value.SetValue(activityDate);

                    // Default Condition to Good to save time.
                    _SmartPropertyGrid.FindProperty((int)InspectionFields.SupportCondition).Property.Value.SetValue((int)Condition.Good);
                    // Sign rows carry the sign's own ID, so FindProperty(sign.ID) finds the row
                    // PopulateInspectionDataNew added. The ArchiveInd test mirrors that method,
                    // which adds no row for archived signs.
                    foreach (Sign.PCL.OM.Sign sign in _Signs)
                    {
                        if (!sign.ArchiveInd)
                        {
                            _SmartPropertyGrid.FindProperty(sign.ID).Property.Value.SetValue((int)Condition.Good);
                        }
                    }                                 

                    break;
            }
        }

        /// <summary>
        /// Work-order overload. For MaintenanceAdd it copies the order's completion date, crew,
        /// authorizer, ID and short description into the new maintenance rows, then sets each
        /// asset's activity. For WorkOrderEdit it builds the edit layout around the given order.
        /// </summary>
        public ActivityForm(ActivityFormLoad eFormType, SupportDetails support, WorkOrder workOrder): this(eFormType,support)
        {
            switch (eFormType)
            {
                case ActivityFormLoad.MaintenanceAdd:
                    _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Date).Property.Value.SetValue(workOrder.DateCompleted);

                    //Add additional information that can help shorten the data input process.
                    _SmartPropertyGrid.FindProperty((int)MaintenanceFields.WorkCrew).Property.Value.SetValue(workOrder.AssignedTo);
                    _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Authorization).Property.Value.SetValue(workOrder.AuthorizedBy);
                    // The memo becomes two lines. For example, ID "12" with description "Replace
                    // post" gives "Work Order: 12" followed by "Description: Replace post", which
                    // the user can still edit before saving.
                    _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Memo).Property.Value.SetValue("Work Order: " + workOrder.UserWorkOrderID.ToString() +
                                                                                                         System.Environment.NewLine +
                                                                                                         "Description: " + workOrder.DescriptionShort);

                    // Format activities for current shared controls.. user can overwrite.
                    foreach (Sign.PCL.OM.WorkOrderAsset asset in workOrder.WorkOrderAssets)
                    {
                        // SignID 0 marks the support's own asset. In the maintenance layout that
                        // value goes to the Support row, whose id is the Support enum value, not
                        // to a row with id 0.
                        if (asset.SignID == 0) //support
                        {
                            _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Support).Property.Value.SetValue(asset.WorkType);
                        }
                        else
                        {
                            // Archived signs get no row, so FindProperty may not find one and the
                            // asset is then skipped.
                            PropertyEnumerator signPE = _SmartPropertyGrid.FindProperty(asset.SignID);
                            if (signPE != null && signPE.Property != null)
                            {
                                signPE.Property.Value.SetValue(asset.WorkType);
                            }
                        }
                    }                    
                    break;
                case ActivityFormLoad.WorkOrderEdit:
                    PopulateWorkOrderDataExisting(workOrder);
                    break;
            }            
        }

        #endregion
        #region Properties

        /// <summary>
        /// Set by SaveNewMaintenance after its inserts. The comparison in the setter makes no
        /// difference to the outcome, which is a plain assignment.
        /// </summary>
        public string Crew
        {
            get { return _Crew; }
            set { if (_Crew != value) 
                  _Crew = value; }
        }
        /// <summary>
        /// Holds the Date row's value after a maintenance save; otherwise it keeps whatever was
        /// last assigned, or the DateTime default.
        /// </summary>
        public DateTime ActivityDate
        {
            get { return _ActivityDate; }
            set
            {
                if (_ActivityDate != value) 
                 _ActivityDate = value;
            }
        }

        /// <summary>
        /// After a successful work order save this holds the order reloaded with GetWorkOrder from
        /// the saved ID. Callers should therefore read it once the dialog returns rather than keep
        /// the instance they passed in.
        /// </summary>
        public Sign.PCL.OM.WorkOrder WorkOrder
        {
            get { return _WorkOrder; }
            set
            {
                if (_WorkOrder != value) 
                  _WorkOrder = value;
            }
        }
     
        #endregion Properties

        #region Event Handlers

        /// <summary>
        /// Edit modes call CancelEdit on the bound object, discarding changes made through bound
        /// rows since BeginEdit. Add modes hold their values only in the grid, so closing discards
        /// them. Esc also reaches this handler through the form's CancelButton.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            switch (_FormType)
            {
                case ActivityFormLoad.InspectionEdit:
                    _Inspection.CancelEdit();
                    break;
                case ActivityFormLoad.MaintenanceEdit:
                    _Maintenance.CancelEdit();
                    break;
                case ActivityFormLoad.WorkOrderEdit:
                    _WorkOrder.CancelEdit();
                    break;
            }
            Close();
        }

        /// <summary>
        /// Dispatches on mode. Edit modes validate the bound object and commit with EndEdit, while
        /// add modes delegate to the SaveNew methods, which read the grid and call stored
        /// procedures. A failed check shows a message and returns with the form still open. An
        /// exception is displayed, and the form stays open.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                switch (_FormType)
                {
                    case ActivityFormLoad.InspectionEdit:
                        // Checks the date against the smalldatetime range; the inserts in this
                        // file send their date parameters as SmallDateTime.
                        if (!SharedUtils.IsValidSmallDateTime(_Inspection.Date))
                        {
                            MessageBox.Show(this, "Please select a valid date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // An edit needs at least one rated condition. With no sign conditions the
                        // support itself must be rated. Otherwise any sign rated other than NotSet
                        // is enough, for example support NotSet with one sign rated passes.
                        if (_Inspection.SignConditions.Count() == 0 && _Inspection.SupportCondition == Condition.NotSet)
                        {
                            MessageBox.Show(this, "Please choose a condition for the support.", "Condition Not Rated", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        else
                        {
                            if (_Inspection.SupportCondition == Condition.NotSet)
                            {
                                bool signCondExists = false;
                                foreach (SignCondition signCond in _Inspection.SignConditions)
                                {
                                    if (signCond.Condition != Condition.NotSet)
                                    {
                                        signCondExists = true;
                                    }
                                }
                                if (!signCondExists)
                                {
                                    MessageBox.Show(this, "Please choose a condition for the support or a sign.", "Condition Not Rated", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                            _Inspection.EndEdit();
                            this.Close();
                        }
                        break;
                    case ActivityFormLoad.InspectionAdd:
                        SaveNewInspection();
                        break;
                    case ActivityFormLoad.MaintenanceEdit:
                        if (!SharedUtils.IsValidSmallDateTime(_Maintenance.Date))
                        {
                            MessageBox.Show(this, "Please select a valid date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Type.ID 0 is the unselected activity. The message names support or sign
                        // from SignID, where 0 means the support itself. This branch has no
                        // return; the else alone keeps EndEdit from running.
                        if (_Maintenance.Type.ID == 0)
                        {
                            string sName;
                            if (_Maintenance.SignID == 0)
                            {
                                sName = "support.";
                            }
                            else
                            {
                                sName = "sign.";
                            }
                            MessageBox.Show(this, "Please choose an activity for the " + sName, "Undefined Activity", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            _Maintenance.EndEdit();
                            this.Close();
                        }
                        break;
                    case ActivityFormLoad.MaintenanceAdd:
                        SaveNewMaintenance();
                        break;
                    case ActivityFormLoad.WorkOrderEdit:
                        if (!SharedUtils.IsValidSmallDateTime(_WorkOrder.DateEntered))
                        {
                            MessageBox.Show(this, "Please select a valid date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // The short description is required, matching the highlighted row; the
                        // length test assumes the bound string is not null.
                        if (_WorkOrder.DescriptionShort.Length == 0)
                        {
                            MessageBox.Show(this, "Please enter a short description.", "Missing Description", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Walks only the rows under the AppliesTo category.
                        // RestrictedToThisLevelAndUnder bounds the enumerator, MoveNext steps past
                        // the category row itself, and RightBound marks the end. A row counts as
                        // chosen when its value's text is anything but "Undefined". The add path
                        // tests ID != 0 instead.
                        PropertyEnumerator workTypePE;
                        workTypePE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AppliesTo); // PropertyID -11 (apply to section)
                        workTypePE.RestrictedToThisLevelAndUnder = true;
                        workTypePE.MoveNext();
                        bool workTypeSelected = false;                    
                        while (workTypePE != workTypePE.RightBound)
                        {
                            if (!workTypePE.Property.Value.GetValue().ToString().Equals("Undefined"))
                            {
                                workTypeSelected = true;
                            }                            
                            workTypePE.MoveNext();
                        }
                        if (!workTypeSelected)
                        {
                            MessageBox.Show(this, "Please choose an activity for an asset.", "Undefined Activity", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Order matters. EndEdit commits the bound fields first, and
                        // SaveWorkOrderAssets rewrites the asset rows from the grid.
                        // UpdateInstallDate then compares the committed status with
                        // _WorkOrderPreviousStatus before _WorkOrder is replaced by a fresh load.
                        _WorkOrder.EndEdit();
                        SaveWorkOrderAssets(_WorkOrder.ID);
                        UpdateInstallDate();
                        _WorkOrder = WorkOrder.GetWorkOrder(_WorkOrder.ID, _WorkOrder.SupportID);
                        DialogResult = DialogResult.OK;
                        Close();
                        break;
                    case ActivityFormLoad.WorkOrderAdd:
                        SaveNewWorkOrder();
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /* Fired when smartpropertygrid property (row, i.e. one line of data) changes in the Work Order forms
         * 
         * Shows the completed date only when the work order is closed. */
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            // Only the work order layouts react. Both layouts give the Status row a
            // StatusWorkOrder value, bound in edit mode and managed in add mode, so the cast below
            // holds in either.
            switch (_FormType)
            {
                case ActivityFormLoad.WorkOrderEdit:
                case ActivityFormLoad.WorkOrderAdd:
                    // Show completed date if status closed
                    if (e.PropertyEnum.Property.Id == (int)WorkOrderFields.Status)
                    {
                        PropertyEnumerator completedDateProperty;
                        // Choosing Closed stamps today's date, overwriting any date already in the
                        // row. Leaving Closed only hides the row and keeps its value, which is
                        // still what the save sends.
                        if ((StatusWorkOrder)e.PropertyEnum.Property.Value.GetValue() == StatusWorkOrder.Closed)                            
                        {        
                            completedDateProperty = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
                            completedDateProperty.Property.Value.SetValue(System.DateTime.Today);
                            _SmartPropertyGrid.ShowProperty(completedDateProperty, true);
                        }
                        else
                        {
                            completedDateProperty = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
                            _SmartPropertyGrid.ShowProperty(completedDateProperty, false);
                        }
                    }
                    break;
            }
        }

        /* Sets the captions of the memo inclusion buttons */
        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            // Only button-feel rows produce a PropInPlaceButton. The Tag set when the memo rows
            // were built picks the caption, and a row with any other tag keeps its default text.
            PropInPlaceButton button = e.InPlaceCtrl as PropInPlaceButton;
            if (button != null)
            {
                string tag = e.PropertyEnum.Property.Tag.ToSafeString();
                if (tag == "AddAll")
                {
                    button.ButtonText = "Add All To Details";
                }
                if (tag == "AddSupp")
                {
                    button.ButtonText = "Add Support Memo To Details";
                }
                if (tag == "AddSign")
                {
                    button.ButtonText = "Add Sign Memo To Details";
                }
                if (tag == "AddInsp")
                {
                    button.ButtonText = "Add Inspection Memo To Details";
                }
            }
        }

        /* Fires when user clicks one of the memo buttons, appends the memos of the last inspection to the work details */
        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            // Each memo button appends a memo from the support's latest inspection to the Work
            // Details row. Errors from the lookup or the query are shown rather than propagated.
            try
            {
                // Ids above zero select the memo button rows, which are numbered from 100; the
                // fixed rows all have negative ids.
                if (e.PropertyEnum.Property.Id > 0)
                {
                    // Work Details is looked up by its enum id. If that search yields no Property,
                    // the row with id 104 is searched instead.
                    PropertyEnumerator wotPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.WorkDetails);
                    
                    if (wotPE.Property == null)
                    {
                        wotPE = _SmartPropertyGrid.FindProperty(104);
                    }
                        
                    string strNotes = wotPE.Property.Value.GetValue() as string;

                    // Only the first row of GetLastInspection for this support is used. With no
                    // rows, row stays null and every button leaves the details untouched.
                    DataRow row = null;
                    using (DataTable table = OMDAL.Inspection.GetLastInspection(_SupportID))
                    {
                        if (table.Rows.Count > 0)
                        {
                            row = table.Rows[0];
                        }
                    }

                    switch (e.PropertyEnum.Property.Tag.ToString())
                    {
                        case "AddAll":
                            if (row != null)
                            {
                                // AddAll appends the inspection, support and sign memos, each
                                // after a newline, even when the existing notes are empty. So an
                                // empty Work Details starts with a blank line. The single-memo
                                // buttons below replace empty notes outright instead.
                                _LongDescription = strNotes + System.Environment.NewLine + row["Memo_Sp"].ToString() + System.Environment.NewLine + row["SuppMemo"].ToString() + System.Environment.NewLine + row["Memo"].ToString();
                                wotPE.Property.Value.SetValue(_LongDescription);
                            }
                            break;
                        case "AddInsp":
                            if (row != null)
                            {
                                // Example: notes "Reset post" and inspection memo "Leaning" give
                                // "Reset post", a newline, then "Leaning". With empty notes the
                                // result is just "Leaning".
                                string inspectionMemo = row["Memo_Sp"].ToString();
                                if (string.IsNullOrEmpty(strNotes))
                                {
                                    _LongDescription = inspectionMemo;
                                }
                                else
                                {
                                    _LongDescription = strNotes + System.Environment.NewLine + inspectionMemo;
                                }
                                wotPE.Property.Value.SetValue(_LongDescription);
                            }
                            break;
                        case "AddSupp":
                            if (row != null)
                            {
                                string suppMemo = row["SuppMemo"].ToString();
                                if (string.IsNullOrEmpty(strNotes))
                                {
                                    _LongDescription = suppMemo;
                                }
                                else
                                {
                                    _LongDescription = strNotes + System.Environment.NewLine + suppMemo;
                                }
                                wotPE.Property.Value.SetValue(_LongDescription);
                            }
                            break;
                        case "AddSign":
                            if (row != null)
                            {
                                string memo = row["Memo"].ToString();
                                if (string.IsNullOrEmpty(strNotes))
                                {
                                    _LongDescription = memo;
                                }
                                else
                                {
                                    _LongDescription = strNotes + System.Environment.NewLine + memo;
                                }
                                wotPE.Property.Value.SetValue(_LongDescription);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Builds the edit layout with every row bound to the loaded Maintenance object, so grid
        /// edits go straight to its properties between BeginEdit here and EndEdit or CancelEdit
        /// from the buttons. The single category is titled Support when SignID is 0, and otherwise
        /// shows the sign's MUTCD code.
        /// </summary>
        private void PopulateMaintenanceDataExisting(int maintenanceID)
        {
            Text = "Edit Maintenance";
            PropertyEnumerator appliesToPE;

            CrewList Crew = new CrewList();
            List<string> MaintenanceCrewList = Crew.MaintenanceCrewList;
            List<string> WorkAuthorizationList = Crew.WorkAuthorizationList;
            Maintenance maintenance = Maintenance.GetMaintenance(maintenanceID);
            _Maintenance = maintenance;
            _Maintenance.BeginEdit();
            if (maintenance != null)
            {
                if (maintenance.SignID == 0)
                {
                    appliesToPE = _SmartPropertyGrid.AppendRootCategory(maintenance.ID, "Support");
                }
                else
                {
                    appliesToPE = _SmartPropertyGrid.AppendRootCategory(maintenance.ID, "Sign : " + maintenance.MUTCD.ToString());
                }
                _SmartPropertyGrid.ExpandProperty(appliesToPE, true);               
                if (appliesToPE != null)
                {
                    // Several rows reuse maintenance.ID as their id, and nothing looks them up
                    // later. Activity and Reason keep enum ids, so the hyperlink handler can still
                    // recognise the Reason row.
                    PropertyEnumerator datePE = _SmartPropertyGrid.AppendProperty(appliesToPE, maintenance.ID, "Maintenance Date", maintenance, "Date", "");
                    datePE.Property.BackColor = _RequiredColor;
                    datePE.Property.Value.Validator = new PropertyValidatorSmallDateOnly();
                    // Activity and Reason offer the lookup's entries, copied with ToArray when the
                    // row is built.
                    _SmartPropertyGrid.AppendProperty(appliesToPE, (int)MaintenanceFields.Activity, "Activity", maintenance, "Type", "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, (Sign.PCL.OM.Lookups.WorkTypeLookup as DALRINOR.Common.DB.PCL.EnhancedLookup<WorkTypeLookupValue>).ToArray())).Property.BackColor = _RequiredColor;
                    _SmartPropertyGrid.AppendProperty(appliesToPE, (int)MaintenanceFields.Reason, "Reason", maintenance, "Reason", "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, (Sign.PCL.OM.Lookups.WorkReasonLookup as DALRINOR.Common.DB.PCL.EnhancedLookup<WorkReasonLookupValue>).ToArray()));
                    _SmartPropertyGrid.AppendProperty(appliesToPE, (int)MaintenanceFields.Authorization, "Authorized By", maintenance, "Authorization", "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(WorkAuthorizationList));
                    _SmartPropertyGrid.AppendProperty(appliesToPE, maintenance.ID, "Work Crew", maintenance, "Crew", "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(MaintenanceCrewList)).Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
                    PropertyEnumerator memoPE = _SmartPropertyGrid.AppendProperty(appliesToPE, maintenance.ID, "Memo", maintenance, "Memo", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                    memoPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
                    memoPE.Property.HeightMultiplier = 3;

                    _SmartPropertyGrid.ExpandProperty(appliesToPE, true);
                }
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Maintenance Not Found");
            }
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Builds the add layout from managed rows, whose values live in the grid until
        /// SaveNewMaintenance reads them back by id. A second category, AppliesTo, holds a Support
        /// row and one row per unarchived sign. Each of these starts at work type 0, meaning no
        /// activity, and the save inserts one record per row that is given an activity.
        /// </summary>
        private void PopulateMaintenanceDataNew()
        {
            Text = "Add Maintenance";
            CrewList Crew = new CrewList();
            List<string> MaintenanceCrewList = Crew.MaintenanceCrewList;
            List<string> WorkAuthorizationList = Crew.WorkAuthorizationList;

            PropertyEnumerator appliesToPE = _SmartPropertyGrid.AppendRootCategory((int)MaintenanceFields.MaintenanceInformation, "Maintenance Information");
            PropertyEnumerator datePE = _SmartPropertyGrid.AppendManagedProperty(appliesToPE, (int)MaintenanceFields.Date, "Date", typeof(DateTime), DateTime.Today, "");
            datePE.Property.BackColor = _RequiredColor;
            datePE.Property.Value.Validator = new PropertyValidatorSmallDateOnly();
            // Reason starts at lookup entry 0, and the save passes whichever entry is selected
            // without checking it, so a reason is optional.
            _SmartPropertyGrid.AppendManagedProperty(appliesToPE, (int)MaintenanceFields.Reason, "Reason", typeof(Sign.PCL.OM.WorkReasonLookupValue), Sign.PCL.OM.Lookups.WorkReasonLookup.GetByID(0), "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, (Sign.PCL.OM.Lookups.WorkReasonLookup as DALRINOR.Common.DB.PCL.EnhancedLookup<WorkReasonLookupValue>).ToArray()));
            _SmartPropertyGrid.AppendManagedProperty(appliesToPE, (int)MaintenanceFields.Authorization, "Authorized By", typeof(string), "", "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(WorkAuthorizationList));
            PropertyEnumerator crewPE = _SmartPropertyGrid.AppendManagedProperty(appliesToPE, (int)MaintenanceFields.WorkCrew, "Work Crew", typeof(string), "", "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(MaintenanceCrewList));
            crewPE.Property.BackColor = _RequiredColor;
            crewPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
            PropertyEnumerator memoPE = _SmartPropertyGrid.AppendManagedProperty(appliesToPE, (int)MaintenanceFields.Memo, "Memo", typeof(string), "", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            memoPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            memoPE.Property.HeightMultiplier = 3;
           
            // Added the ApplyToEdit using the same property grid.
            appliesToPE = _SmartPropertyGrid.AppendRootCategory((int)MaintenanceFields.AppliesTo, "Apply Maintenance To: (Asset/Activity)");
            // The Support row uses the Support enum id, and sign rows use sign.ID.
            // SaveNewMaintenance sends 0 for the former and the row id for the latter as @SignID.
            _SmartPropertyGrid.AppendManagedProperty(appliesToPE, (int)MaintenanceFields.Support, "Support", typeof(Sign.PCL.OM.WorkTypeLookupValue), Sign.PCL.OM.Lookups.WorkTypeLookup.GetByID(0), "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, (Sign.PCL.OM.Lookups.WorkTypeLookup as DALRINOR.Common.DB.PCL.EnhancedLookup<WorkTypeLookupValue>).ToArray())).Property.BackColor = _RequiredColor;

            foreach (Sign.PCL.OM.Sign sign in _Signs)
            {
                if (!sign.ArchiveInd)
                {
                    _SmartPropertyGrid.AppendManagedProperty(appliesToPE, sign.ID, "Sign : " + sign.MUTCDCode.ToString(), typeof(Sign.PCL.OM.WorkTypeLookupValue), Sign.PCL.OM.Lookups.WorkTypeLookup.GetByID(0), "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, (Sign.PCL.OM.Lookups.WorkTypeLookup as DALRINOR.Common.DB.PCL.EnhancedLookup<WorkTypeLookupValue>).ToArray())).Property.BackColor = _RequiredColor;
                }
            }

            _SmartPropertyGrid.ExpandProperty(appliesToPE, true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Builds the edit layout bound to the loaded Inspection and to each of its SignCondition
        /// objects, so the Save handler's checks read the same objects the rows edit. Categories
        /// and most rows reuse the inspection ID or sign ID as their id, since nothing looks them
        /// up later. A missing inspection shows a single "not found" category and leaves
        /// _Inspection null.
        /// </summary>
        private void PopulateInspectionDataExisting(int inspectionID)
        {
            Text = "Edit Inspection";

            List<string> InspectionCrewList = new CrewList().InspectionCrewList;

            _Inspection = Inspection.GetInspection(inspectionID);
            if (_Inspection != null)
            {
                _Inspection.BeginEdit();
                PropertyEnumerator infoPE = _SmartPropertyGrid.AppendRootCategory(_Inspection.ID, "Inspection Information");
                PropertyEnumerator datePE = _SmartPropertyGrid.AppendProperty(infoPE, _Inspection.ID, "Date", _Inspection, "Date", "");
                datePE.Property.BackColor = _RequiredColor;
                datePE.Property.Value.Validator = new PropertyValidatorSmallDateOnly();
                _SmartPropertyGrid.AppendProperty(infoPE, _Inspection.ID, "Obstruction", _Inspection, "Obstruction", "");
                _SmartPropertyGrid.AppendProperty(infoPE, _Inspection.ID, "Inspectors", _Inspection, "Inspectors", "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(InspectionCrewList)).Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
                PropertyEnumerator nightInspPE = _SmartPropertyGrid.AppendProperty(infoPE, _Inspection.ID, "Nighttime Insp.", _Inspection, "IsNightInspection", "");
                nightInspPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                nightInspPE.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                nightInspPE.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
                infoPE = _SmartPropertyGrid.AppendRootCategory(_Inspection.ID, "Support");
                _SmartPropertyGrid.AppendProperty(infoPE, _Inspection.ID, "Condition", _Inspection, "SupportCondition", "").Property.BackColor = _RequiredColor;

                // One category per stored SignCondition. The signs shown are the ones recorded
                // with this inspection, not the support's current _Signs list.
                foreach (SignCondition signCondition in _Inspection.SignConditions)
                {
                    infoPE = _SmartPropertyGrid.AppendRootCategory(signCondition.SignID, "Sign : " + signCondition.MUTCD.ToString());
                    _SmartPropertyGrid.AppendProperty(infoPE, signCondition.SignID, "Condition", signCondition, "Condition", "").Property.BackColor = _RequiredColor;
                }

                _SmartPropertyGrid.AdjustLabelColumn();

                infoPE = _SmartPropertyGrid.AppendRootCategory(_Inspection.ID, "Memo");
                PropertyEnumerator memoPE = _SmartPropertyGrid.AppendProperty(infoPE, _Inspection.ID, "Memo", _Inspection, "Memo", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                memoPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
                memoPE.Property.HeightMultiplier = 3;
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Inspection Not Found");
            }

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Builds the add layout from managed rows that SaveNewInspection reads back by id. Support
        /// and sign conditions start at NotSet, so an untouched form fails the "at least one
        /// condition" check. The crew overload may overwrite them with Good.
        /// </summary>
        private void PopulateInspectionDataNew()
        {
            Text = "Add Inspection";
            List<string> InspectionCrewList = new CrewList().InspectionCrewList;

            PropertyEnumerator infoPE = _SmartPropertyGrid.AppendRootCategory((int)InspectionFields.InspectionInformation, "Inspection Information");
            PropertyEnumerator datePE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)InspectionFields.Date, "Date", typeof(DateTime), DateTime.Today, "");
            datePE.Property.BackColor = _RequiredColor;
            datePE.Property.Value.Validator = new PropertyValidatorSmallDateOnly();
            PropertyEnumerator nightInspPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)InspectionFields.NightInspection, "Nighttime Insp.", typeof(bool), false, "");
            nightInspPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
            nightInspPE.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
            nightInspPE.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Obstruction defaults to Blocked. The save sends whichever value is selected without
            // checking it.
            _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)InspectionFields.Obstruction, "Obstruction", typeof(Sign.PCL.OM.Obstruction), Sign.PCL.OM.Obstruction.Blocked, "");
            PropertyEnumerator inspectorsPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)InspectionFields.Inspectors, "Inspectors", typeof(string), "", "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(InspectionCrewList));
            inspectorsPE.Property.BackColor = _RequiredColor;
            inspectorsPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
            PropertyEnumerator memoPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)InspectionFields.Memo, "Memo", typeof(string), "", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            memoPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            memoPE.Property.HeightMultiplier = 3;

            // This category has id 0; the condition row under it is found through its own enum id.
            infoPE = _SmartPropertyGrid.AppendRootCategory(0, "Support Inspection");
            _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)InspectionFields.SupportCondition, "Support Condition", typeof(Condition), Condition.NotSet, "").Property.BackColor = _RequiredColor;

            // The rows under SignInspection carry sign IDs, which SaveNewInspection writes into
            // the temporary table as SignID.
            infoPE = _SmartPropertyGrid.AppendRootCategory((int)InspectionFields.SignInspection, "Sign Inspection(s)");
            foreach (Sign.PCL.OM.Sign sign in _Signs)
            {
                if (!sign.ArchiveInd)
                {
                    _SmartPropertyGrid.AppendManagedProperty(infoPE, sign.ID, "Sign : " + sign.MUTCDCode.ToString(), typeof(Sign.PCL.OM.Condition), Condition.NotSet, "").Property.BackColor = _RequiredColor;
                }
            }

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Builds the edit layout bound to the given WorkOrder after clearing the grid. It records
        /// the starting status for UpdateInstallDate and calls BeginEdit so Cancel can revert. The
        /// AppliesTo rows are managed, not bound: they start at work type 0, are then set from the
        /// order's WorkOrderAssets, and Save writes them back through SaveWorkOrderAssets.
        /// </summary>
        private void PopulateWorkOrderDataExisting(WorkOrder workOrder)
        {
            _SmartPropertyGrid.Clear();
            Text = "Edit Work Order";
            _SmartPropertyGrid.ExpandAllProperties(true);

            _WorkOrder = workOrder;
            // Captured before any edit, so a later change to Closed can be told apart from an
            // order that was already closed.
            _WorkOrderPreviousStatus = workOrder.Status;
            _WorkOrder.BeginEdit();
            if (workOrder != null)
            {
                PropertyEnumerator infoPE = _SmartPropertyGrid.AppendRootCategory((int)WorkOrderFields.WorkOrderInformation, "Work Order Information");
                PropertyEnumerator wOrderIdPE = _SmartPropertyGrid.AppendProperty(infoPE, (int)WorkOrderFields.UserWorkOrderID, "Work Order ID", workOrder, "UserWorkOrderID", "");
                wOrderIdPE.Property.BackColor = _RequiredColor;
                wOrderIdPE = _SmartPropertyGrid.AppendProperty(infoPE, (int)WorkOrderFields.EnteredDate, "Entered Date", workOrder, "DateEntered", "");
                wOrderIdPE.Property.BackColor = _RequiredColor;
                wOrderIdPE.Property.Value.Validator = new PropertyValidatorSmallDateOnly();
                wOrderIdPE = _SmartPropertyGrid.AppendProperty(infoPE, (int)WorkOrderFields.Status, "Status", workOrder, "Status", "");
                wOrderIdPE = _SmartPropertyGrid.AppendProperty(infoPE, (int)WorkOrderFields.CompletedDate, "Completed Date", workOrder, "DateCompleted", "");
                wOrderIdPE.Property.Value.Validator = new PropertyValidatorSmallDateOnly();
                // Completed Date is hidden unless the order is already Closed. The PropertyChanged
                // handler shows or hides it afterwards.
                if (workOrder.Status != StatusWorkOrder.Closed)
                {
                    _SmartPropertyGrid.ShowProperty(wOrderIdPE, false);                    
                }
          
                wOrderIdPE = _SmartPropertyGrid.AppendProperty(infoPE, (int)WorkOrderFields.Priority, "Priority", workOrder, "Priority", "");
                wOrderIdPE = _SmartPropertyGrid.AppendProperty(infoPE, (int)WorkOrderFields.AssignedTo, "Assigned To", workOrder, "AssignedTo", "");
                wOrderIdPE = _SmartPropertyGrid.AppendProperty(infoPE, (int)WorkOrderFields.AuthorizedBy, "Authorized By", workOrder, "AuthorizedBy", "");
                wOrderIdPE = _SmartPropertyGrid.AppendProperty(infoPE, (int)WorkOrderFields.ShortDesc, "Short Desc.", workOrder, "DescriptionShort", "");
                wOrderIdPE.Property.BackColor = _RequiredColor;

                // The memo buttons take ids 100 to 103: a parent row tagged AddAll, with three
                // children for the inspection, support and sign memos. Their ids must stay above
                // zero, because the button handler ignores the rest, and must stay distinct from
                // every other row id in the grid.
                int id = 100;
                PropertyEnumerator memoInclusionPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, id++, "Memo Inclusion", typeof(string), "", "include inspection, support or sign memos in work order details" + System.Environment.NewLine + "click this row for all three");
                memoInclusionPE.Property.Tag = "AddAll";
                memoInclusionPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                // Collapsed, so only the AddAll row shows until the user expands it.
                _SmartPropertyGrid.ExpandProperty(memoInclusionPE, false);

                PropertyEnumerator addInspMemoPE = _SmartPropertyGrid.AppendManagedProperty(memoInclusionPE, id++, "Inspection Memo", typeof(string), "", "click to add inspection memo to work details");
                addInspMemoPE.Property.Tag = "AddInsp";
                addInspMemoPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                PropertyEnumerator addSuppMemoPE = _SmartPropertyGrid.AppendManagedProperty(memoInclusionPE, id++, "Support Memo", typeof(string), "", "click to add support memo to work details");
                addSuppMemoPE.Property.Tag = "AddSupp";
                addSuppMemoPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                PropertyEnumerator addSignMemoPE = _SmartPropertyGrid.AppendManagedProperty(memoInclusionPE, id++, "Sign Memo", typeof(string), "", "click to add sign memo to work details");
                addSignMemoPE.Property.Tag = "AddSign";
                addSignMemoPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                wOrderIdPE = _SmartPropertyGrid.AppendProperty(infoPE, (int)WorkOrderFields.WorkDetails, "Work Details", workOrder, "Description", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                wOrderIdPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
                wOrderIdPE.Property.HeightMultiplier = 3;
                wOrderIdPE.Property.Tag = "WrkDtl";
                wOrderIdPE = _SmartPropertyGrid.AppendProperty(infoPE, (int)WorkOrderFields.Comments, "Worker Comments", workOrder, "Comments", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                wOrderIdPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
                wOrderIdPE.Property.HeightMultiplier = 3;

                infoPE = _SmartPropertyGrid.AppendRootCategory((int)WorkOrderFields.AppliesTo, "Work Order Applies To: (Asset/Activity)");
                // The Support row has id 0, matching the SignID 0 stored for the support's own
                // asset.
                _SmartPropertyGrid.AppendManagedProperty(infoPE, 0, "Support", typeof(Sign.PCL.OM.WorkTypeLookupValue), Sign.PCL.OM.Lookups.WorkTypeLookup.GetByID(0), "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, ((Sign.PCL.OM.Lookups.WorkTypeLookup as DALRINOR.Common.DB.PCL.EnhancedLookup<WorkTypeLookupValue>)).ToArray())).Property.BackColor = _RequiredColor;

                foreach (Sign.PCL.OM.Sign sign in _Signs)
                {
                    if (!sign.ArchiveInd)
                    {
                        _SmartPropertyGrid.AppendManagedProperty(infoPE, sign.ID, "Sign : " + sign.MUTCDCode, typeof(Sign.PCL.OM.WorkTypeLookupValue), Sign.PCL.OM.Lookups.WorkTypeLookup.GetByID(0), "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, ((Sign.PCL.OM.Lookups.WorkTypeLookup as DALRINOR.Common.DB.PCL.EnhancedLookup<WorkTypeLookupValue>)).ToArray())).Property.BackColor = _RequiredColor;
                    }
                }

                foreach (WorkOrderAsset wOrderAsset in workOrder.WorkOrderAssets)
                {
                    // The Support row was added with ID 0, so SignID 0 fills it as well as the
                    // sign rows. Only the rows under AppliesTo are searched.
                    wOrderIdPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AppliesTo);
                    wOrderIdPE.RestrictedToThisLevelAndUnder = true;
                    wOrderIdPE.MoveNext();
                    while (wOrderIdPE != wOrderIdPE.RightBound)
                    {
                        // The first matching row takes the asset's work type and the walk stops.
                        // An asset whose SignID has no row, such as an archived sign, sets
                        // nothing.
                        if (wOrderIdPE.Property.Id == wOrderAsset.SignID)
                        {
                            wOrderIdPE.Property.Value.SetValue(wOrderAsset.WorkType);
                            break;
                        }
                        wOrderIdPE.MoveNext();
                    }
                }
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "Work Order Not Found");
            }
            _SmartPropertyGrid.AdjustLabelColumn();
        }


        /// <summary>
        /// Builds the add layout with managed rows that SaveNewWorkOrder reads back. Status starts
        /// Open, and the Completed Date row is hidden with a placeholder value until the status
        /// changes to Closed. Work Details starts from _LongDescription. The AppliesTo section
        /// mirrors the edit layout: Support with id 0, then one row per unarchived sign.
        /// </summary>
        private void PopulateWorkOrderDataNew()
        {
            _SmartPropertyGrid.Clear();
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.ExpandAllProperties(true);

            Text = "Add Work Order";

            PropertyEnumerator infoPE = _SmartPropertyGrid.AppendRootCategory((int)WorkOrderFields.WorkOrderInformation, "Work Order Information");
            PropertyEnumerator woPropertyPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)WorkOrderFields.UserWorkOrderID, "Work Order ID", typeof(string), "", "");
            woPropertyPE.Property.BackColor = _RequiredColor;
            woPropertyPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)WorkOrderFields.EnteredDate, "Entered Date", typeof(DateTime), DateTime.Today, "");
            woPropertyPE.Property.BackColor = _RequiredColor;
            woPropertyPE.Property.Value.Validator = new PropertyValidatorSmallDateOnly();
            woPropertyPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)WorkOrderFields.Status, "Status", typeof(StatusWorkOrder), StatusWorkOrder.Open, "");
            // 1900-01-01 is the earliest date smalldatetime can hold, so @ComplDate accepts this
            // placeholder when an order is saved without being closed.
            DateTime defValue = DateTime.Parse("01/01/1900 00:00:00");
            woPropertyPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)WorkOrderFields.CompletedDate, "Completed Date", typeof(DateTime), defValue, "");
            woPropertyPE.Property.Value.Validator = new PropertyValidatorSmallDateOnly();
            _SmartPropertyGrid.ShowProperty(woPropertyPE, false);
            woPropertyPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)WorkOrderFields.Priority, "Priority", typeof(PriorityWorkOrder), PriorityWorkOrder.Regular, "");
            woPropertyPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)WorkOrderFields.AssignedTo, "Assigned To", typeof(string), "", "");
            woPropertyPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)WorkOrderFields.AuthorizedBy, "Authorized By", typeof(string), "", "");
            woPropertyPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)WorkOrderFields.ShortDesc, "Short Desc.", typeof(string), "", "");
            woPropertyPE.Property.BackColor = _RequiredColor;

            int id = 100;
            PropertyEnumerator memoInclusionPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, id++, "Memo Inclusion", typeof(string), "", "include inspection, support or sign memos in work order details" + System.Environment.NewLine + "click this row for all three");
            memoInclusionPE.Property.Tag = "AddAll";
            memoInclusionPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
            _SmartPropertyGrid.ExpandProperty(memoInclusionPE, false);

            PropertyEnumerator addInspMemoPE = _SmartPropertyGrid.AppendManagedProperty(memoInclusionPE, id++, "Inspection Memo", typeof(string), "", "click to add inspection memo to work details");
            addInspMemoPE.Property.Tag = "AddInsp";
            addInspMemoPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
            PropertyEnumerator addSuppMemoPE = _SmartPropertyGrid.AppendManagedProperty(memoInclusionPE, id++, "Support Memo", typeof(string), "", "click to add support memo to work details");
            addSuppMemoPE.Property.Tag = "AddSupp";
            addSuppMemoPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
            PropertyEnumerator addSignMemoPE = _SmartPropertyGrid.AppendManagedProperty(memoInclusionPE, id++, "Sign Memo", typeof(string), "", "click to add sign memo to work details");
            addSignMemoPE.Property.Tag = "AddSign";
            addSignMemoPE.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

            woPropertyPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)WorkOrderFields.WorkDetails, "Work Details", typeof(string), _LongDescription.ToString(), "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            woPropertyPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            woPropertyPE.Property.HeightMultiplier = 3;
            woPropertyPE = _SmartPropertyGrid.AppendManagedProperty(infoPE, (int)WorkOrderFields.Comments, "Worker Comments", typeof(string), "", "", new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            woPropertyPE.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            woPropertyPE.Property.HeightMultiplier = 3;

            infoPE = _SmartPropertyGrid.AppendRootCategory((int)WorkOrderFields.AppliesTo, "Work Order Applies To: (Asset/Activity)");
            _SmartPropertyGrid.AppendManagedProperty(infoPE, 0, "Support", typeof(Sign.PCL.OM.WorkTypeLookupValue), Sign.PCL.OM.Lookups.WorkTypeLookup.GetByID(0), "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, (Sign.PCL.OM.Lookups.WorkTypeLookup as DALRINOR.Common.DB.PCL.EnhancedLookup<WorkTypeLookupValue>).ToArray())).Property.BackColor = _RequiredColor;

            foreach (Sign.PCL.OM.Sign sign in _Signs)
            {
                if (!sign.ArchiveInd)
                {
                    _SmartPropertyGrid.AppendManagedProperty(infoPE, sign.ID, "Sign : " + sign.MUTCDCode, typeof(Sign.PCL.OM.WorkTypeLookupValue), Sign.PCL.OM.Lookups.WorkTypeLookup.GetByID(0), "", new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(false, (Sign.PCL.OM.Lookups.WorkTypeLookup as DALRINOR.Common.DB.PCL.EnhancedLookup<WorkTypeLookupValue>).ToArray())).Property.BackColor = _RequiredColor;
                }
            }
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Reads the add layout and inserts one maintenance record per asset given an activity
        /// through dbo.SIGN_InsertMaintenance. Date, reason, authorization, memo and crew are
        /// shared by every record. It checks the date, at least one activity and a non-empty crew,
        /// returning with the form open on the first failure.
        /// </summary>
        private void SaveNewMaintenance()
        {
            if (!SharedUtils.IsValidSmallDateTime((DateTime)_SmartPropertyGrid.FindProperty((int)MaintenanceFields.Date).Property.Value.GetValue()))
            {
                MessageBox.Show(this, "Please select a valid date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // signSelected is set from the Support row and supportSelected from any sign row;
            // either one being true lets the save continue. signWorkType keeps the Support row's
            // value for the support insert below.
            bool supportSelected = false;
            bool signSelected = false;
            WorkTypeLookupValue signWorkType = null;  // for signs
            PropertyEnumerator appliesToPE = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.AppliesTo);
            if (appliesToPE != null)
            {
                appliesToPE.RestrictedToThisLevelAndUnder = true;
                appliesToPE.MoveNext();
                // Example: Support left at work type 0 and one sign row given an activity with ID
                // 2 leave signSelected false and set supportSelected. The save continues, but the
                // support insert is skipped.
                while (appliesToPE != appliesToPE.RightBound)
                {
    
                    if (appliesToPE.Property.Id == (int)MaintenanceFields.Support)
                    {
                        signWorkType = ((WorkTypeLookupValue)appliesToPE.Property.Value.GetValue()) as WorkTypeLookupValue;

                        if (signWorkType.ID > 0)
                        {
                            signSelected = true;
                        }
                    }
                    else if (((appliesToPE.Property.Value.GetValue()) as WorkTypeLookupValue).ID > 0)
                    {
                        supportSelected = true;
                    }
                    
                    appliesToPE.MoveNext();
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }            
            
            if (!supportSelected && !signSelected)
            {
                MessageBox.Show(this, "Please choose an activity for the support or a sign in order to apply the maintenance."
                    , "Choose Support/Sign Activity", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
          
            appliesToPE = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Date);
            DateTime workDate = (DateTime)appliesToPE.Property.Value.GetValue();
            appliesToPE = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Authorization);
            string workAuthorBy = (string)appliesToPE.Property.Value.GetValue();
            appliesToPE = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Reason);                        
            WorkReasonLookupValue workReasonVal = (WorkReasonLookupValue)appliesToPE.Property.Value.GetValue();
            appliesToPE = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Memo);
            string memo = (string)appliesToPE.Property.Value.GetValue();
            appliesToPE = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.WorkCrew);
            string sCrew = (string)appliesToPE.Property.Value.GetValue();
            // The crew is checked after the activity check, so with both missing the activity
            // message appears first.
            if (sCrew.Equals(""))
            {
                MessageBox.Show("Please enter an Worker(s) Name(s).  It is left empty.", "Condition Undefined", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The Support row's activity is inserted with @SignID 0, the same value the work order
            // layout uses for the support.
            if (signSelected)
            {
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SIGN_InsertMaintenance", "@WorkDate", workDate, "@SupportID", _SupportID, "@SignID", 0, "@WorkType", signWorkType.ID, "@WorkReason", workReasonVal.ID, "@WorkAuthorization", workAuthorBy, "@Memo", memo, "@sCrew", sCrew);
            }
            // The second pass starts at the Support row and walks forward within the range that
            // RestrictedToThisLevelAndUnder allows. Each visited row whose work type ID is above
            // zero is inserted with its row id as @SignID.
            appliesToPE = _SmartPropertyGrid.FindProperty((int)MaintenanceFields.Support);

            if (appliesToPE != null)
            {
                appliesToPE.RestrictedToThisLevelAndUnder = true;
                appliesToPE.MoveNext();
                while (appliesToPE != appliesToPE.RightBound)
                {
                    WorkTypeLookupValue workType = ((appliesToPE.Property.Value.GetValue()) as WorkTypeLookupValue);
                    if (workType.ID > 0)
                    {
                        DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SIGN_InsertMaintenance", "@WorkDate", workDate, "@SupportID", _SupportID, "@SignID", appliesToPE.Property.Id, "@WorkType", workType.ID, "@WorkReason", workReasonVal.ID, "@WorkAuthorization", workAuthorBy, "@Memo", memo, "@sCrew", sCrew);
                    }
                    appliesToPE.MoveNext();
                }
            // Crew, date, the OK result and Close all sit inside the null check, so they happen
            // only when the Support row was found.
            _Crew = sCrew;
            _ActivityDate = workDate;
            DialogResult = DialogResult.OK;
            Close();
            }
        }

        /// <summary>
        /// Reads the add layout and checks the date, at least one condition and the inspectors. It
        /// then writes every sign condition into a session temp table and calls
        /// SIGN_InsertInspection on the same connection. An error from the procedure call is shown
        /// through DisplayException inside this method.
        /// </summary>
        private void SaveNewInspection()
        {
            PropertyEnumerator appliesToPE = _SmartPropertyGrid.FindProperty((int)InspectionFields.Date);
            if (!SharedUtils.IsValidSmallDateTime((DateTime)appliesToPE.Property.Value.GetValue()))
            {
                MessageBox.Show(this, "Please select a valid date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }            

            // Ensures at least one condition has been placed in the form.
            appliesToPE = _SmartPropertyGrid.FindProperty((int)InspectionFields.SupportCondition);
            bool conditionFound = false;
            Condition suppCondition;
            // Support Good skips the sign scan entirely. Support NotSet triggers a scan of the
            // sign rows, and with every sign also NotSet conditionFound stays false and the
            // message shows.
            if (appliesToPE != null)
            {
                suppCondition = (Condition)appliesToPE.Property.Value.GetValue();
                if (suppCondition == Condition.NotSet)
                {
                    appliesToPE = _SmartPropertyGrid.FindProperty((int)InspectionFields.SignInspection);
                    if (appliesToPE != null)
                    {
                        appliesToPE.RestrictedToThisLevelAndUnder = true;
                        appliesToPE.MoveNext();
                        while (appliesToPE != appliesToPE.RightBound)
                        {
                            if (((Condition)appliesToPE.Property.Value.GetValue()) != Condition.NotSet)
                            {
                                conditionFound = true;
                            }
                            appliesToPE.MoveNext();
                        }
                    }
                }
                else
                {
                    conditionFound = true;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (!conditionFound)
            {
                MessageBox.Show(this, "Please choose a condition for the support or a sign."
                    , "Choose Condition", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            appliesToPE = _SmartPropertyGrid.FindProperty((int)InspectionFields.Date);
            DateTime inspectDate = (DateTime)appliesToPE.Property.Value.GetValue();
            appliesToPE = _SmartPropertyGrid.FindProperty((int)InspectionFields.Inspectors);
            string sInspectors = (string)appliesToPE.Property.Value.GetValue();
            if (sInspectors.Equals(""))
            {
                MessageBox.Show("Please enter an Inspector Name.  It is left empty.", "Condition Undefined", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            appliesToPE = _SmartPropertyGrid.FindProperty((int)InspectionFields.Memo);
            string memo = (string)appliesToPE.Property.Value.GetValue();            
            appliesToPE = _SmartPropertyGrid.FindProperty((int)InspectionFields.NightInspection);
            bool bNightInsp = (bool)appliesToPE.Property.Value.GetValue();            
            appliesToPE = _SmartPropertyGrid.FindProperty((int)InspectionFields.Obstruction);
            Obstruction obstruct = (Obstruction)appliesToPE.Property.Value.GetValue();            
            // One connection stays open for the whole sequence. #SignCondInspection is a local
            // temp table, which SQL Server keeps only for the session that created it, so the
            // inserts and the procedure must all run on cn.
            using (SqlConnection cn = new SqlConnection((CoreUtils.GlobalUserInfo.ConnectionInfo as SqlServerConnectionInfo).ADONETConnectionString))
            {
                cn.Open();
               
                string sTempInsp = "CREATE TABLE #SignCondInspection (SignID [int], SignCond [smallint])";

                DALUtils.Inline.ExecuteNonQuery(cn, sTempInsp);
                appliesToPE = _SmartPropertyGrid.FindProperty((int)InspectionFields.SignInspection);
                    if (appliesToPE != null)
                    {
                        appliesToPE.RestrictedToThisLevelAndUnder = true;
                        appliesToPE.MoveNext();
                        // Every sign row is written, including those left at NotSet. Each row
                        // becomes a parameterised insert of the row id and the condition's numeric
                        // value.
                        while (appliesToPE != appliesToPE.RightBound)
                        {
                            Condition cond = (Condition)appliesToPE.Property.Value.GetValue();
                            
                            string sTempSignCon = "INSERT INTO #SignCondInspection (SignID, SignCond) VALUES(@SignID, @SignCond)";
                            using (SqlCommand insertCmd = cn.CreateCommand())
                            {
                                insertCmd.CommandText = sTempSignCon;
                                insertCmd.Parameters.Add("@SignID", SqlDbType.Int).Value = appliesToPE.Property.Id;
                                insertCmd.Parameters.Add("@SignCond", SqlDbType.SmallInt).Value = (short)cond;
                                insertCmd.ExecuteNonQuery();
                            }

                            appliesToPE.MoveNext();
                        }
                         using (SqlCommand cmd = cn.CreateCommand())
                            {
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandText = "SIGN_InsertInspection";
                                // suppCondition and obstruct go in as SmallInt parameters.
                                // @SuppPriority and @ObstrPriority are always 0 from this form.
                                cmd.Parameters.Add("@InspecDate", SqlDbType.SmallDateTime).Value = inspectDate;
                                cmd.Parameters.Add("@SupportID", SqlDbType.Int).Value = _SupportID;
                                cmd.Parameters.Add("@SuppCond", SqlDbType.SmallInt).Value = suppCondition;
                                cmd.Parameters.Add("@Obstruct", SqlDbType.SmallInt).Value = obstruct;
                                cmd.Parameters.Add("@sInspectors", SqlDbType.VarChar, 50).Value = sInspectors;
                                cmd.Parameters.Add("@bNightInsp", SqlDbType.Bit).Value = bNightInsp;
                                cmd.Parameters.Add("@Memo", SqlDbType.Text).Value = memo;
                                cmd.Parameters.Add("@SuppPriority", SqlDbType.Int).Value = 0;
                                cmd.Parameters.Add("@ObstrPriority", SqlDbType.Int).Value = 0;
                                // @ID is an output parameter, read back after execution.
                                SqlParameter newID = new SqlParameter("@ID", SqlDbType.Int);
                                newID.Direction = ParameterDirection.Output;
                                cmd.Parameters.Add(newID);

                                try
                                {
                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    ex.DisplayException(this);
                                }

                                int insertedInspID = int.Parse(cmd.Parameters["@ID"].Value.ToString());
                            }
                        cn.Close();
                    }
                   
                    Close();


            }
            
        }

        /// <summary>
        /// Validates the add layout, inserts the order through SIGN_InsertWorkOrder, then stores
        /// its assets and reloads it. The checks run in this order: entered date, completed date
        /// (only when Closed), at least one asset activity, work order ID, then short description.
        /// The first failure shows a message and returns with the form open.
        /// </summary>
        private void SaveNewWorkOrder() // this is for the add new work order form that populates the smartpropertygrid with an empty array
        {
            if (!SharedUtils.IsValidSmallDateTime((DateTime)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.EnteredDate).Property.Value.GetValue()))
            {
                MessageBox.Show(this, "Please select a valid Entered Date.", "Invalid Entered Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;            
            }
            PropertyEnumerator appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Status);
            StatusWorkOrder status = (StatusWorkOrder)appliesToPE.Property.Value.GetValue();
            
            appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate);
            DateTime compDate = (DateTime)appliesToPE.Property.Value.GetValue();

            // Example: an Open order keeps the hidden 1900-01-01 placeholder and passes. A Closed
            // order needs a valid completed date, which choosing Closed has already set to today.
            if (status == StatusWorkOrder.Closed && !SharedUtils.IsValidSmallDateTime(compDate))
            {
                MessageBox.Show(this, "Please select a valid Completed Date.", "Invalid Completed Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            bool workTypeSelected = false;
            appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AppliesTo);
            if (appliesToPE != null)
            {
                appliesToPE.RestrictedToThisLevelAndUnder = true;
                appliesToPE.MoveNext();
                // Any row, the Support row with id 0 or a sign row, whose work type ID is not 0
                // counts as chosen.
                while (appliesToPE != appliesToPE.RightBound)
                {
                    if (((appliesToPE.Property.Value.GetValue()) as WorkTypeLookupValue).ID != 0)
                    {
                        workTypeSelected = true;
                    }
                    appliesToPE.MoveNext();
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!workTypeSelected)
            {
                MessageBox.Show(this, "Please choose the support or a sign to apply the work order.",
                    "Choose Support/Sign", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // A null enumerator here means the row is absent from the grid. Each such lookup shows
            // the same generic message and returns.
            appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.UserWorkOrderID);
            string wOrderId;
            if (appliesToPE != null)
            {
                wOrderId = (string)appliesToPE.Property.Value.GetValue();
                if (wOrderId.Length == 0)
                {
                    MessageBox.Show(this, "Please enter a work order ID.", "Enter Work Order ID", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.ShortDesc);
            string shortDesc;
            if (appliesToPE != null)
            {
                shortDesc = (string)appliesToPE.Property.Value.GetValue();
                if (shortDesc.Length == 0)
                {
                    MessageBox.Show(this, "Please enter a short description.", "Enter Short Description", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AssignedTo);
            string assignedTo = (string)appliesToPE.Property.Value.GetValue();            
            appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AuthorizedBy);
            string authorizedBy = (string)appliesToPE.Property.Value.GetValue();
            appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Comments);
            string comments = (string)appliesToPE.Property.Value.GetValue();
            appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.WorkDetails);
            string workDetail = (string)appliesToPE.Property.Value.GetValue();
            appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.EnteredDate);
            DateTime enteredDate = (DateTime)appliesToPE.Property.Value.GetValue();
            appliesToPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.Priority);
            PriorityWorkOrder priority = (PriorityWorkOrder)appliesToPE.Property.Value.GetValue();
            int newWorkOrderID;
            // The connection is disposed in finally rather than by a using block. The order is
            // inserted first because SaveWorkOrderAssets needs the new ID.
            SqlConnection cn = new SqlConnection((CoreUtils.GlobalUserInfo.ConnectionInfo as SqlServerConnectionInfo).ADONETConnectionString);
            try
            {
                cn.Open();
                
                using (SqlCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "SIGN_InsertWorkOrder";
                    cmd.Parameters.Add("@Status", SqlDbType.SmallInt).Value = status;
                    cmd.Parameters.Add("@Priority", SqlDbType.SmallInt).Value = priority;
                    cmd.Parameters.Add("@EnteredDate", SqlDbType.SmallDateTime).Value = enteredDate;
                    cmd.Parameters.Add("@ComplDate", SqlDbType.SmallDateTime).Value = compDate;
                    cmd.Parameters.Add("@ShortDesc", SqlDbType.VarChar, 80).Value = shortDesc;
                    cmd.Parameters.Add("@Description", SqlDbType.Text).Value = workDetail;
                    cmd.Parameters.Add("@WorkAuthBy", SqlDbType.VarChar, 50).Value = authorizedBy;
                    cmd.Parameters.Add("@AssignedTo", SqlDbType.VarChar, 50).Value = assignedTo;
                    cmd.Parameters.Add("@WorkerComments", SqlDbType.Text).Value = comments;
                    cmd.Parameters.Add("@UserWorkOrderID", SqlDbType.VarChar, 25).Value = wOrderId;
                    SqlParameter newID = new SqlParameter("@ID", SqlDbType.Int);
                    newID.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(newID);
                    cmd.ExecuteNonQuery();
                    // The new key comes back in @ID. A value of zero or less is treated as a
                    // failed save, and the form stays open.
                    newWorkOrderID = int.Parse(cmd.Parameters["@ID"].Value.ToString());                    
                }
                cn.Close();

                // anything above zero
                if (newWorkOrderID > 0)
                {
                    SaveWorkOrderAssets(newWorkOrderID);
                    _WorkOrder = WorkOrder.GetWorkOrder(newWorkOrderID, _SupportID);
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show(this, "Work Order not saved", "Work Order Save Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            finally
            {
                if (cn != null)
                {
                    cn.Dispose(); 
                }
            }
            // Runs after the finally block, also when the save reported no ID. In add mode
            // _WorkOrderPreviousStatus was never assigned, so it holds the enum's default value.
            UpdateInstallDate();
        }  

        /* Worker Maintenance is tied to asset */
        private void SaveWorkOrderAssets(int workOrderID)
        {
            // Replaces the stored asset list for the order with the AppliesTo rows.
            // SIGN_DeleteWorkOrderAssets first removes the order's assets for this support, then
            // SIGN_InsertWorkOrderAsset is called once per row whose work type ID is not 0.
            // Setting a row back to undefined therefore drops that asset on the next save.
            PropertyEnumerator wotPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AppliesTo); // PropertyID -11 (apply to section)
            if (wotPE != null)
            {
                using (SqlConnection cn = new SqlConnection((CoreUtils.GlobalUserInfo.ConnectionInfo as SqlServerConnectionInfo).ADONETConnectionString))
                {
                    cn.Open();
                    using (SqlCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "SIGN_DeleteWorkOrderAssets";
                        cmd.Parameters.Add("@WOItemID", SqlDbType.Int).Value = workOrderID;
                        cmd.Parameters.Add("@SupportID", SqlDbType.Int).Value = _SupportID;
                        cmd.ExecuteNonQuery();
                    }
                    cn.Close();
                }
                // The walk covers the AppliesTo rows, and the Support row becomes @SignID 0. Each
                // insert opens its own connection.
                wotPE.RestrictedToThisLevelAndUnder = true;
                wotPE.MoveNext();               
                while (wotPE != wotPE.RightBound)
                {
                    int signId = wotPE.Property.Id;
                    WorkTypeLookupValue workType = (wotPE.Property.Value.GetValue()) as WorkTypeLookupValue;
                    if (workType.ID != 0)
                    {
                        using (SqlConnection cn = new SqlConnection((CoreUtils.GlobalUserInfo.ConnectionInfo as SqlServerConnectionInfo).ADONETConnectionString))
                        {
                            cn.Open();
                            using (SqlCommand cmd = cn.CreateCommand())
                            {
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.CommandText = "SIGN_InsertWorkOrderAsset";
                                cmd.Parameters.Add("@WOItemID", SqlDbType.Int).Value = workOrderID;
                                cmd.Parameters.Add("@SupportID", SqlDbType.Int).Value = _SupportID;
                                cmd.Parameters.Add("@SignID", SqlDbType.Int).Value = signId;
                                cmd.Parameters.Add("@WorkType", SqlDbType.SmallInt).Value = workType.ID;
                                cmd.ExecuteNonQuery();
                            }
                            cn.Close();
                        }
                    }
                    wotPE.MoveNext();
                }
            }
            else
            {
                MessageBox.Show(this, "Unable to locate the data properly.", "UhOh", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }           
        }

        /// <summary>
        /// Runs only when the order's status is now Closed and was not Closed when the edit layout
        /// was built, that is, on the move into Closed. For AppliesTo rows whose work type ID is 1
        /// or 5, it calls dbo.SIGN_UpdateInstallDate. The call gets the Completed Date row's value,
        /// the support, the row id as sign and the row's work type.
        /// </summary>
        private void UpdateInstallDate()
        {
            // Apply if 1) we have new ones to insert, 2) updating existing assets, 3) completed status.
            if (_WorkOrder.Status != StatusWorkOrder.Closed || _WorkOrderPreviousStatus == StatusWorkOrder.Closed)
            {
                return;
            }
            // Walks the same AppliesTo rows that SaveWorkOrderAssets has just stored.
            PropertyEnumerator wotPE = _SmartPropertyGrid.FindProperty((int)WorkOrderFields.AppliesTo); // PropertyID -11 (apply to section)
            if (wotPE != null)
            {
                wotPE.RestrictedToThisLevelAndUnder = true;
                wotPE.MoveNext();
                while (wotPE != wotPE.RightBound)
                {
                    int signId = wotPE.Property.Id;
                    WorkTypeLookupValue workType = (wotPE.Property.Value.GetValue()) as WorkTypeLookupValue;
                    if (workType.ID == 1 ||
                        workType.ID == 5 )
                    {
                        DateTime workDate = (DateTime)_SmartPropertyGrid.FindProperty((int)WorkOrderFields.CompletedDate).Property.Value.GetValue();
                        // The call is issued once per entry of WorkOrder.WorkOrderAssets, each
                        // time with the row's values rather than the entry's. If the order has no
                        // assets loaded, nothing is updated.
                        foreach (Sign.PCL.OM.WorkOrderAsset workOrderAsset in WorkOrder.WorkOrderAssets)
                        {
                            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.SIGN_UpdateInstallDate",
                                               "@WorkDate", workDate
                                              ,"@SupportID", _SupportID
                                              ,"@SignID", signId
                                              ,"@WorkType", workType.ID
                                              );
                        }
                    }                        
                    wotPE.MoveNext();
                }
            }
        }
        #endregion

        #region Designer

        /// <summary>
        /// Detaches the hyperlink handler attached in the base constructor, then disposes the
        /// designer components as usual. The other grid handlers are wired in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_SmartPropertyGrid != null)
            {
                _SmartPropertyGrid.HyperLinkPropertyClicked -= new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(_SmartPropertyGrid_HyperLinkPropertyClicked);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a two-column table with the grid spanning the top row and Save and
        /// Cancel below it. It wires PropertyChanged, InPlaceCtrlVisible and PropertyButtonClicked.
        /// AcceptButton makes Enter click Save, and CancelButton makes Esc click Cancel, which runs
        /// _CancelButton_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityForm));
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._CancelButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 2);
            this._SmartPropertyGrid.CommentsHeight = 50;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = (VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes)1;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(361, 436);
            this._SmartPropertyGrid.TabIndex = 0;
            this._SmartPropertyGrid.TabKeyNavigationMode = (VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes)2;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = (VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)3;
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            this._SmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(this._SmartPropertyGrid_InPlaceCtrlVisible);
            this._SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(this._SmartPropertyGrid_PropertyButtonClicked);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(294, 445);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
            this._CancelButton.Size = new System.Drawing.Size(70, 27);
            this._CancelButton.TabIndex = 2;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.Location = new System.Drawing.Point(213, 445);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(2);
            this._SaveButton.Size = new System.Drawing.Size(75, 27);
            this._SaveButton.TabIndex = 1;
            this._SaveButton.Text = "&Save";
            this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SaveButton, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(367, 475);
            this._TableLayoutPanel.TabIndex = 3;
            // 
            // ActivityForm
            // 
            this.AcceptButton = this._SaveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(367, 475);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivityForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ActivityForm";
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
