/*
 * Docked panel that lists the selected guardrail's work orders in a property grid, one category
 * per work order. Each category has Print and Delete hyperlinks and read-only rows whose Edit
 * button opens the activity dialog. The constructor wires the grid and guardrail-selection events
 * and fills the grid once. A selection change, an add, an edit or a delete each end with
 * PopulateData, which rebuilds the grid from the database. Printing is handed off through
 * PrintWorkOrderRequested with the work order ID. Read-only mode disables the grid and the Add
 * button, and only ReadWrite permission on the Guardrail module leaves the Lookups button enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using VisualHint.SmartPropertyGrid;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail
{
    internal class WorkOrderForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Supplies the current guardrail and the selection-changed event; the handler attached in
        /// the constructor is removed in Dispose.
        /// </summary>
        private GuardrailDataManager _GuardrailDataManager;
        private ViewManager _ViewManager;
        /// <summary>
        /// Set once in the constructor and applied both in Load and on every selection change,
        /// because the selection handler first re-enables the Add button.
        /// </summary>
        private Boolean _ReadOnly;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Button _AddWorkOrderButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _EditLookupsButton;
        private System.Windows.Forms.ContextMenuStrip _LookupsContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _ActivityToolStripMenuItem;

        /// <summary>
        /// Raised by the "Print" hyperlink with the work order ID; this form does no printing
        /// itself.
        /// </summary>
        public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested; 

        private void OnPrintWorkOrderRequested(Int32 workOrderID)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke.
            PrintWorkOrderRequestedEventHandler handler = PrintWorkOrderRequested;
            if (handler != null)
                handler(workOrderID);
        }

        public WorkOrderForm(GuardrailDataManager guardrailDataManager, ViewManager viewManager, Boolean readOnly)
            : base()
        {
            // Must run first: every following line uses controls that it creates.
            InitializeComponent();

            this._AddWorkOrderButton.Image = Shared.Properties.Resources.add;
            this._EditLookupsButton.Image = Properties.Resources.widget_down;

            this._GuardrailDataManager = guardrailDataManager;
            this._ViewManager = viewManager;
            this._ReadOnly = readOnly;

            this._SmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
            this._SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);

            this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            // Subscribing to the manager's event gives it a reference to this form; Dispose
            // removes the handler so a disposed form is not called back.
            _GuardrailDataManager.GuardrailSelectionChanged += new GuardrailDataManager.CurrentGuardrailChangedEventHandler(_GuardrailDataManager_GuardrailSelectionChanged);
            // Any permission other than ReadWrite, including read-only, disables the Lookups menu
            // button.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail] != ModulePermissions.ReadWrite)
            {
                _EditLookupsButton.Enabled = false;
            }

            // Fills the grid for whatever guardrail is current when the form is built; the ID is
            // read by casting the current data to GuardrailLocation.
            this.PopulateData(((GuardrailLocation)_GuardrailDataManager.CurrentGuardrailData).ID);

        }

        private void _ActivityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the modal editor for the Activity lookup with the user's Guardrail
                // permission, then refreshes WorkTypeLookup once the dialog closes.
                EnhancedLookupTableEditForm.ShowDialogSingleModule(Lookups.Instance().ModuleType, Lookups.ActivityLookup, CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail]);
                Lookups.WorkTypeLookup.Refresh();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _AddWorkOrderButton_Click(object sender, EventArgs e)
        {
            try
            {
                // With no guardrail selected there is nothing to attach a work order to; the
                // selection handler also disables the button in this state.
                if (_GuardrailDataManager.CurrentGuardrailData == null)
                {
                    return;
                }

                // The dialog is disposed by the using block, and the grid is rebuilt whatever the
                // dialog result, so anything saved in it shows up.
                using (ActivityForm oForm = new ActivityForm(ActivityFormLoad.WorkOrderAdd, _GuardrailDataManager.CurrentGuardrailData))
                {
                    oForm.ShowDialog(this);
                }
                PopulateData(((GuardrailLocation)_GuardrailDataManager.CurrentGuardrailData).ID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _EditLookupsButton_Click(object sender, EventArgs e)
        {
            // Pops the lookups menu at the mouse pointer's screen position rather than anchoring
            // it to the button.
            _LookupsContextMenuStrip.Show(Cursor.Position);
        }

        private void WorkOrderForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (_ReadOnly)
                    _SmartPropertyGrid.Enabled = false;
                if (_ReadOnly)
                    this._AddWorkOrderButton.Enabled = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                // Every button-feel row carries its work order ID as the property Id (set in
                // PopulateData), so clicking Edit on any row of a category edits that work order.
                using (ActivityForm oForm = new ActivityForm(ActivityFormLoad.WorkOrderEdit, _GuardrailDataManager.CurrentGuardrailData, e.PropertyEnum.Property.Id))
                {
                    oForm.ShowDialog(this);
                }
                PopulateData(((GuardrailLocation)_GuardrailDataManager.CurrentGuardrailData).ID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Only the button-style in-place control is relabelled; other in-place controls
                // are left unchanged.
                if (e.InPlaceCtrl is PropInPlaceButton)
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // The Tag is "Print" or "Delete" as set in PopulateData; any other tag matches no
                // case and does nothing.
                String tag = e.PropertyEnum.Property.Tag.ToString();

                switch (tag)
                {
                    case "Delete":
                        if (DialogResult.Yes == MessageBox.Show("Delete Work Order?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                            Int32 workOrderID = e.PropertyEnum.Property.Id;
                            // The second confirmation appears only when
                            // HasMultipleAssetsAssignedToIt returns true; answering No aborts
                            // before the database is touched.
                            if ((HasMultipleAssetsAssignedToIt(workOrderID)) && ((MessageBox.Show("This Work Order consists of multiple guardrails.  To delete " +
                                "this work order and all the assets applied to it you must use the Work Order Control form.\n\n" +
                                "You can remove THIS guardrail from the existing work order.  Are you sure you want to delete it?",
                                "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)) ==
                                DialogResult.No))
                            {
                                return;
                            }
                            using (var connection = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                            {
                                connection.Open();

                                try
                                {
                                    // Passes both the work order ID and the current guardrail ID.
                                    // A failure is wrapped in GuardrailOMException, which the
                                    // outer catch displays.
                                    DALUtils.Procs.ExecuteNonQuery(connection, "GRAILWorkOrder_Delete", "@ID", workOrderID, "@GrailID", ((GuardrailLocation)_GuardrailDataManager.CurrentGuardrailData).ID);
                                }
                                catch (Exception exc)
                                {
                                    throw new GuardrailOMException("Failed deleting Guardrail work order from the database.", exc);
                                }

                                connection.Close();
                            }

                            // Rebuild so the deleted work order disappears from the grid.
                            PopulateData(((GuardrailLocation)_GuardrailDataManager.CurrentGuardrailData).ID);
                        }
                        break;
                    case "Print":
                        OnPrintWorkOrderRequested(e.PropertyEnum.Property.Id);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, no owner window is passed here.
                CommonUtils.DisplayException(ex);
            }
        }

        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            // Re-fits the label column each time the pointer enters the grid.
            this._SmartPropertyGrid.AdjustLabelColumn();
        }

        private void _GuardrailDataManager_GuardrailSelectionChanged(OM.Guardrail previousGuardrail)
        {
            // Resets to a placeholder category and re-enables Add first, so no stale rows remain.
            // Add is then disabled again if no guardrail is selected or the form is read-only.
            this._SmartPropertyGrid.Clear();
            this._SmartPropertyGrid.AppendRootCategory(0, "No Work Orders Found");
            this._AddWorkOrderButton.Enabled = true;

            if (_GuardrailDataManager.CurrentGuardrailData == null)
            {
                this._AddWorkOrderButton.Enabled = false;
                return;
            }
            
            if (_ReadOnly)
                this._AddWorkOrderButton.Enabled = false;

            this.PopulateData(((GuardrailLocation)_GuardrailDataManager.CurrentGuardrailData).ID);

        }

        private void WorkOrderForm_MouseEnter(object sender, EventArgs e)
        {
            this._SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Rebuilds the whole grid for one guardrail ID. A new category starts only when a row's ID
        /// differs from the previous row's, so only adjacent duplicates merge: IDs 5,5,7 give two
        /// categories, while 5,7,5 give three.
        /// </summary>
        private void PopulateData(Int32 grailID)
        {
            this._SmartPropertyGrid.Clear();
            IEnumerable<WorkOrder> lstWorkOrders = WorkOrder.GetWorkOrders(grailID);
            Int32 prevID = -1;
            PropertyEnumerator rootCategory = null;
            if (lstWorkOrders.Count() != 0)
            {
                foreach (WorkOrder wo in lstWorkOrders)
                {
                    if (prevID != wo.ID)
                    {
                        // The title is the entry date in short-date form, then " - ID: ", then the
                        // user-facing work order ID; the internal wo.ID is used only as the
                        // property Id.
                        rootCategory = this._SmartPropertyGrid.AppendRootCategory(0, wo.DateEntered.ToShortDateString() + " - ID: " + wo.UserWorkOrderID);
                        prevID = wo.ID;

                        // The Tag values route clicks in the hyperlink handler, and the property
                        // Id carries wo.ID to it.
                        this._SmartPropertyGrid.AppendHyperLinkProperty(rootCategory, wo.ID, "Print Work Order...", "").Property.Tag = "Print";
                        this._SmartPropertyGrid.AppendHyperLinkProperty(rootCategory, wo.ID, "Delete Work Order...", "").Property.Tag = "Delete";
                        // Shows the activity description with the Activity lookup as its display
                        // list; the "button" feel gives each row the Edit button handled by
                        // PropertyButtonClicked.
                        var propertyEnum = this._SmartPropertyGrid.AppendManagedProperty(rootCategory, wo.ID, "Activity", typeof(String), wo.Activity.Description, "", new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
                        propertyEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
                        propertyEnum = this._SmartPropertyGrid.AppendManagedProperty(rootCategory, wo.ID, "Status", typeof(String), Enum.GetName(typeof(StatusWorkOrder), wo.Status), "");
                        propertyEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
                        propertyEnum = this._SmartPropertyGrid.AppendManagedProperty(rootCategory, wo.ID, "Completion Date", typeof(String), wo.DateCompleted.ToShortDateString(), "");
                        propertyEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
                        // The completion date row is always added but is hidden unless the status
                        // is Completed.
                        if (wo.Status != StatusWorkOrder.Completed)
                            this._SmartPropertyGrid.ShowProperty(propertyEnum, false);
                        //add other Values of the workorder
                        propertyEnum = this._SmartPropertyGrid.AppendManagedProperty(rootCategory, wo.ID, "Priority", typeof(String), Enum.GetName(typeof(PriorityWorkOrder), wo.Priority), "");
                        propertyEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
                        propertyEnum = this._SmartPropertyGrid.AppendManagedProperty(rootCategory, wo.ID, "Assigned To", typeof(String), wo.AssignedTo, "");
                        propertyEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
                        propertyEnum = this._SmartPropertyGrid.AppendManagedProperty(rootCategory, wo.ID, "Authorized By", typeof(String), wo.AuthorizedBy.ToString(), "");
                        propertyEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
                        propertyEnum = this._SmartPropertyGrid.AppendManagedProperty(rootCategory, wo.ID, "Short Desc.", typeof(String), wo.DescriptionShort.ToString(), "");
                        propertyEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
                        propertyEnum = this._SmartPropertyGrid.AppendManagedProperty(rootCategory, wo.ID, "Work Details", typeof(String), wo.Description.ToString(), "");
                        // Multi-line look at three times the normal row height, so long text stays
                        // readable.
                        propertyEnum.Property.Look = new PropertyMultilineEditLook();
                        propertyEnum.Property.HeightMultiplier = 3;
                        propertyEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
                        propertyEnum = this._SmartPropertyGrid.AppendManagedProperty(rootCategory, wo.ID, "Comments", typeof(String), wo.Comments.ToString(), "");
                        propertyEnum.Property.Look = new PropertyMultilineEditLook();
                        propertyEnum.Property.HeightMultiplier = 3;
                        propertyEnum.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("button");
                    }
                }
                // Fit the labels, then cap them: a ratio above 0.50, such as 0.62, becomes 0.40,
                // while 0.45 is left as it is.
                this._SmartPropertyGrid.AdjustLabelColumn();
                if (this._SmartPropertyGrid.LabelColumnWidthRatio > 0.50) this._SmartPropertyGrid.LabelColumnWidthRatio = 0.40;
            }
            else
            {
                // Placeholder used when the query returns nothing; its wording differs from the
                // one set on selection change.
                rootCategory = this._SmartPropertyGrid.AppendRootCategory(0, "No work orders entered");
            }
        }

        /// <summary>
        /// Counts the distinct guardrails linked to the work order. The result is false only for
        /// exactly one; zero (including a null or DBNull scalar) or two or more gives true.
        /// </summary>
        public Boolean HasMultipleAssetsAssignedToIt(Int32 workOrderID)
        {
            Object scalarResult = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(DISTINCT GrailID) FROM GRAIL_WOGrail WHERE WOItemID=@ID", "@ID", workOrderID);
            Int32 result = scalarResult == null || scalarResult == DBNull.Value ? 0 : Convert.ToInt32(scalarResult);
            return (result == 1) ? false : true;
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (_GuardrailDataManager != null)
                    _GuardrailDataManager.GuardrailSelectionChanged -= new GuardrailDataManager.CurrentGuardrailChangedEventHandler(_GuardrailDataManager_GuardrailSelectionChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Three columns and two rows: Add sits top-left, Lookups top-right, and the grid spans row
        /// 1. This also hooks the hyperlink, mouse-enter and Load handlers, and the form hides on
        /// close with its close button hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._AddWorkOrderButton = new System.Windows.Forms.Button();
            this._EditLookupsButton = new System.Windows.Forms.Button();
            this._LookupsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._ActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._LookupsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._AddWorkOrderButton, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._EditLookupsButton, 2, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(256, 481);
            this._TableLayoutPanel.TabIndex = 6;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 3);
            this._SmartPropertyGrid.CommentsHeight = 35;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.33;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 26);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(250, 452);
            this._SmartPropertyGrid.TabIndex = 3;
            this._SmartPropertyGrid.Text = "smartPropertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // _AddWorkOrderButton
            // 
            this._AddWorkOrderButton.AutoSize = true;
            this._AddWorkOrderButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddWorkOrderButton.Location = new System.Drawing.Point(0, 0);
            this._AddWorkOrderButton.Margin = new System.Windows.Forms.Padding(0);
            this._AddWorkOrderButton.Name = "_AddWorkOrderButton";
            this._AddWorkOrderButton.Size = new System.Drawing.Size(110, 23);
            this._AddWorkOrderButton.TabIndex = 4;
            this._AddWorkOrderButton.Text = "Add Work Order";
            this._AddWorkOrderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddWorkOrderButton.UseVisualStyleBackColor = true;
            this._AddWorkOrderButton.Click += new System.EventHandler(this._AddWorkOrderButton_Click);
            // 
            // _EditLookupsButton
            // 
            this._EditLookupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._EditLookupsButton.AutoSize = true;
            this._EditLookupsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._EditLookupsButton.Location = new System.Drawing.Point(191, 0);
            this._EditLookupsButton.Margin = new System.Windows.Forms.Padding(0);
            this._EditLookupsButton.Name = "_EditLookupsButton";
            this._EditLookupsButton.Size = new System.Drawing.Size(65, 23);
            this._EditLookupsButton.TabIndex = 5;
            this._EditLookupsButton.Text = "Lookups";
            this._EditLookupsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._EditLookupsButton.UseVisualStyleBackColor = true;
            this._EditLookupsButton.Click += new System.EventHandler(this._EditLookupsButton_Click);
            // 
            // _LookupsContextMenuStrip
            // 
            this._LookupsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ActivityToolStripMenuItem});
            this._LookupsContextMenuStrip.Name = "_LookupsContextMenuStrip";
            this._LookupsContextMenuStrip.Size = new System.Drawing.Size(174, 26);
            // 
            // _ActivityToolStripMenuItem
            // 
            this._ActivityToolStripMenuItem.Name = "_ActivityToolStripMenuItem";
            this._ActivityToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this._ActivityToolStripMenuItem.Text = "Add/Edit Activity...";
            this._ActivityToolStripMenuItem.Click += new System.EventHandler(this._ActivityToolStripMenuItem_Click);
            // 
            // WorkOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 481);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WorkOrderForm";
            this.TabText = "Work Orders";
            this.Text = "WorkOrderForm";
            this.Load += new System.EventHandler(this.WorkOrderForm_Load);
            this.MouseEnter += new System.EventHandler(this.WorkOrderForm_MouseEnter);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._LookupsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
