/*
 * Collects a new work order's fields in a property grid and inserts the record through a stored
 * procedure. The constructor stores the suggestion lists and calls PopulateData, which builds one
 * grid property per Field id. Save runs SaveDetails, which reads each property back by that id,
 * packs the values into a flat parameter list and calls WorkOrderControl_AddSingle. On success it
 * fills Id, AssetType and WorkOrderNumber, sets DialogResult to OK and closes, so callers read
 * those properties only after an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Data.SqlClient;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core
{
	public class WorkOrderControlAddForm : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
    {
        #region Private Member Variables

        private ViewManager _viewManager;
        /// <summary>
        /// Choice lists passed in by the caller and offered on the matching grid properties through
        /// PropertyValueDisplayedAsAttribute.
        /// </summary>
        private string[] _assetTypes;
        private string[] _userWorkOrderIDs;
        private string[] _assignees;
        private string[] _authorizers;
        /// <summary>
        /// Filled from lookup tables each time PopulateData runs; the Priority and Status
        /// properties hold entries from these arrays rather than strings.
        /// </summary>
        private DropDownLookupValue[] _priorityListArray;
        private DropDownLookupValue[] _statusListArray;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _ContinueButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        #endregion

        #region Public Properties

        /// <summary>
        /// Set from the stored procedure's return value in SaveDetails, so it stays 0 unless a save
        /// completes.
        /// </summary>
        public int Id { get; set; }

        public string AssetType { get; set; }
        
        public string WorkOrderNumber { get; set; }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public WorkOrderControlAddForm(ViewManager vm, string assetType, string[] assetTypes,
            string[] userWorkOrderIDs, string[] assignees, string[] authorizers)
        {
            // InitializeComponent must run first, because the buttons and grid it creates are used
            // by the following lines.
            InitializeComponent();
            this._ContinueButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            this._CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            this._viewManager = vm;
            // The arrays are stored before PopulateData runs, because that method reads them to
            // build the drop-down choices.
            this._assetTypes = assetTypes;
            this._userWorkOrderIDs = userWorkOrderIDs;
            this._assignees = assignees;
            this._authorizers = authorizers;
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            PopulateData(assetType);
        }

        /// <summary>
        /// Populates the form with work order data
        /// </summary>
        private void PopulateData(string assetType)
        {
            // Clearing first lets the grid be rebuilt from scratch, so no property ids from an
            // earlier build are left behind.
            _SmartPropertyGrid.Clear();
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.ExpandAllProperties(true);
            var root = _SmartPropertyGrid.AppendRootCategory(0, "Work Order Properties");

            // Priority defaults to index 2 and Status to index 1, so these lookups must return at
            // least three and two entries, or indexing throws IndexOutOfRangeException.
            _priorityListArray = DropDownLookupValue.GetDropDownList("zlkWO_Priority").ToArray();
            _statusListArray = DropDownLookupValue.GetDropDownList("zlkWO_Status").ToArray();

            // Asset Type
            _SmartPropertyGrid.AppendManagedProperty(
                root, (int)Field.AssetType, "Asset Type", typeof(string), assetType,
                "Select the type of asset this work order will be applied to.",
                new PropertyValueDisplayedAsAttribute(false, _assetTypes));

            // WorkOrder Number
            _SmartPropertyGrid.AppendManagedProperty(
                root, (int)Field.WorkOrderNumber, "Work Order#", typeof(string), "",
                "An identification number for grouping work orders. Character limit: 25.",
                new PropertyValueDisplayedAsAttribute(false, _userWorkOrderIDs)).Property.Value.Validator = new PropertyValidatorStringLength(25);

            // Assigned To
            _SmartPropertyGrid.AppendManagedProperty(
                root, (int)Field.AssignedTo, "Assigned To", typeof(string), "",
                "Specify who will be executing the work order. Character limit: 50.",
                new PropertyValueDisplayedAsAttribute(false, _assignees)).Property.Value.Validator = new PropertyValidatorStringLength(50);

            // Authorized By
            _SmartPropertyGrid.AppendManagedProperty(
                root, (int)Field.AuthorizedBy, "Authorized By", typeof(string), "",
                "Specify who authorized the work order. Character limit: 50.",
                new PropertyValueDisplayedAsAttribute(false, _authorizers)).Property.Value.Validator = new PropertyValidatorStringLength(50);

            // Short Description
            _SmartPropertyGrid.AppendManagedProperty(
                root, (int)Field.ShortDesc, "Short Description", typeof(string), "",
                "Short description of work order. Character limit: 80.",
                new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor))).Property.Look = new PropertyMultilineEditLook();
            // The property is found again by the same integer id it was appended with, and given
            // three rows of height for multi-line text.
            _SmartPropertyGrid.FindProperty((int)Field.ShortDesc).Property.HeightMultiplier = 3;

            // Limits Short Description to 80 characters; Work Details and Worker Comments get no
            // length validator.
            _SmartPropertyGrid.FindProperty((int)Field.ShortDesc).Property.Value.Validator = new PropertyValidatorStringLength(80);

            // Description
            _SmartPropertyGrid.AppendManagedProperty(
                root, (int)Field.Description, "Work Details", typeof(string), "",
                "Details of work order.",
                new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor))).Property.Look = new PropertyMultilineEditLook();
            // Same three-row height as Short Description, for multi-line text.
            _SmartPropertyGrid.FindProperty((int)Field.Description).Property.HeightMultiplier = 3;

            // Worker Comments
            _SmartPropertyGrid.AppendManagedProperty(
                root, (int)Field.WorkerComments, "Worker Comments", typeof(string), "",
                "Worker comments for work order.",
                new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor))).Property.Look = new PropertyMultilineEditLook();
            // Same three-row height as the other text fields.
            _SmartPropertyGrid.FindProperty((int)Field.WorkerComments).Property.HeightMultiplier = 3;

            // Priority
            _SmartPropertyGrid.AppendManagedProperty(
                root, (int)Field.Priority, "Priority", typeof(DropDownLookupValue), _priorityListArray[2],
                "Set the priority for this work order.",
                new PropertyValueDisplayedAsAttribute(false, _priorityListArray));

            // Status
            _SmartPropertyGrid.AppendManagedProperty(
                root, (int)Field.Status, "Status", typeof(DropDownLookupValue), _statusListArray[1],
                "Set the status for this work order.",
                new PropertyValueDisplayedAsAttribute(false, _statusListArray));

            // Runs after every property is appended, so the label column is sized with all labels
            // present.
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Save the work order details
        /// </summary>
        private void SaveDetails()
        {
            //get info from section properties
            var shortDesc = (string)_SmartPropertyGrid.FindProperty((int)Field.ShortDesc).Property.Value.GetValue();
            // A blank or whitespace-only short description, such as "   ", shows a message and
            // returns, leaving the dialog open with nothing written.
            if (shortDesc.Trim().Equals(""))
            {
                MessageBox.Show("Please add a short description to the work order.");
                return;
            }

            // Flat argument list for the procedure call: the asset type twice, then alternating
            // name and value entries for each remaining field. Changing the order or pairing
            // changes what the procedure receives.
            var parm = new List<object>();

            var assetType = (string)_SmartPropertyGrid.FindProperty((int)Field.AssetType).Property.Value.GetValue();
            parm.Add(assetType);
            parm.Add(assetType);

            var userWorkOrderId = (string)_SmartPropertyGrid.FindProperty((int)Field.WorkOrderNumber).Property.Value.GetValue();
            parm.Add("UserWorkOrderID");
            parm.Add(userWorkOrderId);

            var assignedTo = (string)_SmartPropertyGrid.FindProperty((int)Field.AssignedTo).Property.Value.GetValue();
            parm.Add("AssignedTo");
            parm.Add(assignedTo);

            var workAuthBy = (string)_SmartPropertyGrid.FindProperty((int)Field.AuthorizedBy).Property.Value.GetValue();
            parm.Add("WorkAuthBy");
            parm.Add(workAuthBy);

            var wComments = (string)_SmartPropertyGrid.FindProperty((int)Field.WorkerComments).Property.Value.GetValue();
            parm.Add("WorkerComments");
            parm.Add(wComments);

            var desc = (string)_SmartPropertyGrid.FindProperty((int)Field.Description).Property.Value.GetValue();
            parm.Add("Description");
            parm.Add(desc);

            parm.Add("ShortDesc");
            parm.Add(shortDesc);

            var priority = (DropDownLookupValue)_SmartPropertyGrid.FindProperty((int)Field.Priority).Property.Value.GetValue();
            parm.Add("Priority");
            // Priority and Status are sent as their lookup IDs, not their display text.
            parm.Add(priority.ID);

            var status = (DropDownLookupValue)_SmartPropertyGrid.FindProperty((int)Field.Status).Property.Value.GetValue();
            parm.Add("Status");
            parm.Add(status.ID);

            List<IDbDataParameter> paramList = new List<IDbDataParameter>();
            // Captures the procedure's return value, which becomes the new Id at the end of the
            // save.
            SqlParameter assetIdParam = new SqlParameter("@ReturnValue", SqlDbType.Int);
            assetIdParam.Direction = ParameterDirection.ReturnValue;
            paramList.Add(assetIdParam);

            //execute add
            VELVATEC.Common.DB.DALUtils.Procs.ExecuteNonQueryWithOutput(CoreUtils.GlobalUserInfo.ConnectionInfo,
                 "WorkOrderControl_AddSingle", paramList, parm.ToArray());

            this.AssetType = assetType;
            // Read only after the call completes; the cast assumes the procedure returned an
            // integer.
            this.Id = (int)assetIdParam.Value;
            this.WorkOrderNumber = userWorkOrderId;

            // Reached only when no exception occurred; a failure anywhere above is caught in
            // SaveButton_Click, shown to the user, and the form stays open.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Event handler when clicking Cancel button
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing with Cancel lets the caller tell that nothing was saved and that Id,
                // AssetType and WorkOrderNumber were not set.
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Wired to _ContinueButton, the button labelled Save, in InitializeComponent.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from validation, the grid, or the database call is reported here
                // instead of escaping the click handler.
                SaveDetails();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the grid and buttons are disposed as
            // child controls by the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out a single-column table: the grid fills the top row, about 92 percent of the
        /// height, and the buttons fill the bottom row. Because the button panel flows right to
        /// left and Cancel is added first, Cancel sits rightmost with Save to its left.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderControlAddForm));
            this._ContinueButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ContinueButton
            // 
            this._ContinueButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ContinueButton.Location = new System.Drawing.Point(31, 3);
            this._ContinueButton.Name = "_ContinueButton";
            this._ContinueButton.Size = new System.Drawing.Size(75, 27);
            this._ContinueButton.TabIndex = 11;
            this._ContinueButton.Text = "Save";
            this._ContinueButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ContinueButton.UseVisualStyleBackColor = true;
            this._ContinueButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.Location = new System.Drawing.Point(112, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(75, 27);
            this._CancelButton.TabIndex = 10;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 92.19409F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.805907F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(290, 474);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(284, 430);
            this._SmartPropertyGrid.TabIndex = 5;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyInChildControls;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this._CancelButton);
            this.flowLayoutPanel1.Controls.Add(this._ContinueButton);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(97, 439);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(190, 32);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // WorkOrderControlAddForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(291, 474);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkOrderControlAddForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Work Order";
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Private Enums / Properties

        /// <summary>
        /// Integer ids under which each grid property is appended and later looked up, so each
        /// value must be unique. Dummy holds 0, the id the root category is given in PopulateData,
        /// and no field uses that value.
        /// </summary>
        private enum Field
        {
            Dummy = 0,
            Status = 1,
            Priority = 2,
            AssetType = 3,
            WorkOrderNumber = 4,
            AssignedTo = 5,
            AuthorizedBy = 6,
            ShortDesc = 7,
            Description = 8,
            WorkerComments = 9,
        }
        #endregion
    }
}
