/*
 * Shows the work orders of the currently selected point pavement marking in a property grid, with
 * one root category per work order holding Print and Delete links and button fields. The
 * constructor hooks the data manager's selection-changed event through the DataManager setter,
 * then either fills the grid or shows a placeholder. Selection changes, adding, editing through
 * ActivityForm and deleting all end by calling PopulateData, which rebuilds the grid from
 * WorkOrder.GetWorkOrders. Print requests leave the form as an event carrying the work order ID.
 * Dispose unhooks the selection event by setting DataManager to null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.PointPMark.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using DALRINOR.Common.DB.PCL;

using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.PointPMark
{
	internal class WorkOrderListForm : RSLDCBaseDockableForm
	{
		#region Private Fields
		/// <summary>
		/// Assigned only through DataManager, so the selection-changed subscription always follows
		/// the current instance.
		/// </summary>
		private PointMarkDataManager _PointMarkDataManager;
		private ViewManager _ViewManager;
		/// <summary>
		/// True when the global user info grants ReadWrite on the PointPavementMarking module;
		/// computed once in the constructor and reused by the selection handler.
		/// </summary>
		private bool _ModuleReadWrite;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _AddWorkOrderButton;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button _EditLookupsButton;
		private System.Windows.Forms.ContextMenuStrip _LookupsContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _ActivityToolStripMenuItem;
		#endregion Private Fields

		#region Construction
		public WorkOrderListForm(PointMarkDataManager PointMarkDataManager, ViewManager viewManager)
		{
			if (viewManager == null)
			{
				throw new ArgumentNullException("viewManager");
			}

			// Must run before the following lines, which use controls it creates.
			InitializeComponent();

            this._AddWorkOrderButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;

            // Assigning through the property rather than the field is what subscribes
            // PointMarkSelectionChanged.
            DataManager = PointMarkDataManager;
			_ViewManager = viewManager;
			// setup the smart property grid
			this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
			// These two grid handlers are attached here; the hyperlink and mouse-enter handlers
			// are attached in InitializeComponent.
			this._SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
			this._SmartPropertyGrid.PropertyButtonClicked += _SmartPropertyGrid_PropertyButtonClicked;
			this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

			// With no current marking the placeholder category is shown instead of work orders.
			if (this._PointMarkDataManager.CurrentPointMark != null)
			{
				this.PopulateData(this._PointMarkDataManager.CurrentPointMark.ID);
			}
			else
			{
				this.ClearSmartPropertyGrid();
			}

			// Unlike the selection handler, this does not check whether a marking is selected; the
			// Add click handler returns early when none is.
			_ModuleReadWrite = CoreUtils.GlobalUserInfo[RoadsoftModuleType.PointPavementMarking] == ModulePermissions.ReadWrite;
			_EditLookupsButton.Enabled = _ModuleReadWrite;
			_AddWorkOrderButton.Enabled = _ModuleReadWrite;
			_SmartPropertyGrid.Enabled = _ModuleReadWrite;
		}
		#endregion Construction

		#region Event Handling

		public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested;

		/// <summary>
		/// Copying the delegate to a local before the null check means a handler removed between
		/// the check and the call cannot cause a null invocation.
		/// </summary>
		private void OnPrintWorkOrderRequested(int workOrderID)
		{
			PrintWorkOrderRequestedEventHandler handlers = this.PrintWorkOrderRequested;
			if (handlers != null)
			{
				handlers(workOrderID);
			}
		}

		#endregion Event Handling

		#region Private Properties
		private PointMarkDataManager DataManager
		{
			get { return _PointMarkDataManager; }
			set
			{
				// Returning on the same instance prevents a double subscription; old instances are
				// unhooked before the new one is hooked, and setting null only unhooks.
				if (_PointMarkDataManager == value) return;

				if (_PointMarkDataManager != null)
				{
					_PointMarkDataManager.PointMarkSelectionChanged -= _PointMarkDataManager_PointMarkSelectionChanged;
				}

				_PointMarkDataManager = value;

				if (_PointMarkDataManager != null)
				{
					_PointMarkDataManager.PointMarkSelectionChanged += _PointMarkDataManager_PointMarkSelectionChanged;
				} 
				
			}
		}
		#endregion Private Properties

		#region Control Event Handling
		private void _EditLookupsButton_Click(object sender, EventArgs e)
		{
			// Opens the lookup menu at the mouse's screen position; its one item edits the
			// Activity lookup.
			this._LookupsContextMenuStrip.Show(Cursor.Position);
		}

		private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
		{
			try
			{
				// The property Id is the work order ID that PopulateData gave every field, so the
				// form opens in edit mode for that work order; the grid is rebuilt afterwards
				// whatever the dialog result.
				using (var activityForm = new ActivityForm(ActivityFormLoad.WorkOrderEdit, this._PointMarkDataManager.CurrentPointMark, e.PropertyEnum.Property.Id))
				{
					activityForm.ShowDialog(this);
				}
				this.PopulateData(this._PointMarkDataManager.CurrentPointMark.ID);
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
				// Only in-place buttons are relabelled; other in-place controls are left
				// unchanged.
				if (e.InPlaceCtrl is PropInPlaceButton)
				{
					(e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _PointMarkDataManager_PointMarkSelectionChanged(object sender, EventArgs e)
		{
			// Clearing first means the previous marking's work orders never remain, even when the
			// new selection is null.
			this.ClearSmartPropertyGrid();
			// Adding needs both a selected marking and write access.
			_AddWorkOrderButton.Enabled = this._PointMarkDataManager.CurrentPointMark != null && _ModuleReadWrite;
			if (this._PointMarkDataManager.CurrentPointMark != null)
			{
				this.PopulateData(this._PointMarkDataManager.CurrentPointMark.ID);
			}
		}

		private void _AddWorkOrderButton_Click(object sender, EventArgs e)
		{
			try
			{
                if ( this._PointMarkDataManager.CurrentPointMark == null ) return;
				using (ActivityForm activityForm = new ActivityForm(ActivityFormLoad.WorkOrderAdd, this._PointMarkDataManager.CurrentPointMark))
				{
					activityForm.ShowDialog(this);
				}
				this.PopulateData(this._PointMarkDataManager.CurrentPointMark.ID);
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
				// The Tag is set to "Print" or "Delete" in PopulateData; any other tag falls to
				// the default and does nothing.
				string tag = e.PropertyEnum.Property.Tag.ToString();
				switch (tag)
				{
					case "Delete":
						if (MessageBox.Show("Delete Work Order?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
						{
							int workOrderId = e.PropertyEnum.Property.Id;
							// A second confirmation is shown only when at least two distinct
							// markings share the work order, explaining that just this marking's
							// link is removed; answering No cancels. With zero or one, the first
							// prompt is enough.
							if (this.HasMultipleAssetsAssignedToIt(workOrderId) && MessageBox.Show("Work order is applied to multiple point pavement markings.  To delete this work order and all the assets applied to it you must use the Work Order Control form." +
							"\n\nYou can remove THIS point pavement marking from the existing work order.  Are you sure you want to delete it?", 
							"Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
							{
								return;
							}
							// The cast requires the global connection info to be
							// SqlServerConnectionInfo; otherwise it throws and the catch below
							// displays the error.
							using (var connection = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
							{
								connection.Open();

								using (var command = connection.CreateCommand())
								{
									command.CommandType = CommandType.StoredProcedure;
									command.CommandText = "PMarkPointWorkOrder_Delete";
									command.Parameters.Add("@ID", DbType.Int32).Value = workOrderId;
									// The procedure receives both the work order ID and the
									// current marking ID.
									command.Parameters.Add("@PointMarkID", DbType.Int32).Value = this._PointMarkDataManager.CurrentPointMark.ID;
									command.ExecuteNonQuery();
								}
								connection.Close();
							}
							this.PopulateData(this._PointMarkDataManager.CurrentPointMark.ID);
						}
						break;
					case "Print":
						OnPrintWorkOrderRequested(e.PropertyEnum.Property.Id);
						break;
					default:
						break;
				}
			} catch ( Exception ex)
			{
				// Unlike the other handlers, no owner window is passed here.
				CommonUtils.DisplayException(ex);
			}
		}
		
		/// <summary>
		/// Refits the label column to the labels whenever the mouse enters the grid.
		/// </summary>
		private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
		{
			_SmartPropertyGrid.AdjustLabelColumn();
		}

		#endregion Control Event Handling

		#region Form Event Handling

		private void WorkOrderListForm_MouseEnter(object sender, EventArgs e)
		{
			_SmartPropertyGrid.AdjustLabelColumn();
		}

		private void _ActivityToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Edits the activity lookup with the user's module permission; Refresh then
				// reloads it so the next PopulateData offers the new values in the Activity field.
				EnhancedLookupTableEditForm.ShowDialogSingleModule(Lookups.Instance().ModuleType, Lookups.ActivityLookup,
				CoreUtils.GlobalUserInfo[RoadsoftModuleType.PointPavementMarking]);

				Lookups.ActivityLookup.Refresh();
			}
			catch (Exception _e)
			{
				CommonUtils.DisplayException(_e, this);
			}
		}


		#endregion Form Event Handling

		#region Private Methods

		/// <summary>
		/// Every caller passes CurrentPointMark.ID.
		/// </summary>
		private void PopulateData(int supportID)
		{
			this._SmartPropertyGrid.Clear();

			// get the work orders for the point marking
			IList<WorkOrder> workOrders = WorkOrder.GetWorkOrders(supportID);

			// Rows for the same work order are collapsed only when adjacent: IDs 5, 5, 7 give two
			// categories, while 5, 7, 5 give three. The start value of -1 never matches a work
			// order ID.
			int lastWOID = -1;
			PropertyEnumerator rootWO = null;
			if (workOrders.Count != 0)
			{
				foreach (WorkOrder wo in workOrders)
				{
					if (lastWOID != wo.ID)
					{
						//Work Order
						rootWO = this._SmartPropertyGrid.AppendRootCategory(0, wo.DateEntered.ToShortDateString() + " - ID: " + wo.UserWorkOrderID);
						lastWOID = wo.ID;

						PropertyEnumerator subProp;
						//Print
						subProp = this._SmartPropertyGrid.AppendHyperLinkProperty(rootWO, wo.ID, "Print Work Order...", "");
						subProp.Property.Tag = "Print";

						//Delete
						subProp = this._SmartPropertyGrid.AppendHyperLinkProperty(rootWO, wo.ID, "Delete Work Order...", "");
						subProp.Property.Tag = "Delete";

						// The button feel routes editing through PropertyButtonClicked and
						// ActivityForm instead of typing in place; the attribute lists the
						// activity lookup values.
						subProp = _SmartPropertyGrid.AppendManagedProperty(rootWO, wo.ID, "Activity", typeof (string),
							wo.Activity.Description, "", new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()));
						subProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

						//Status
						subProp = _SmartPropertyGrid.AppendManagedProperty(rootWO, wo.ID, "Status", typeof (string),
							System.Enum.GetName(typeof (StatusWorkOrder), wo.Status), "");
						subProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

						//Date Completed
						subProp = _SmartPropertyGrid.AppendManagedProperty(rootWO, wo.ID, "Completion Date", typeof (string),
							wo.DateCompleted.ToShortDateString(), "");
						subProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
						// The completion date row is always created but stays hidden unless the
						// status is Complete.
						if (wo.Status != StatusWorkOrder.Complete) _SmartPropertyGrid.ShowProperty(subProp, false);

						//Priority
						subProp = _SmartPropertyGrid.AppendManagedProperty(rootWO, wo.ID, "Priority", typeof (string),
							System.Enum.GetName(typeof (PriorityWorkOrder), wo.Priority), "");
						subProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

						//Assigned To
						subProp = _SmartPropertyGrid.AppendManagedProperty(rootWO, wo.ID, "Assigned To", typeof (string),
							wo.AssignedTo, "");
						subProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

						//Authorized By
						subProp = _SmartPropertyGrid.AppendManagedProperty(rootWO, wo.ID, "Authorized By", typeof (string),
							wo.AuthorizedBy.ToString(), "");
						subProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

						//Short Description
						subProp = _SmartPropertyGrid.AppendManagedProperty(rootWO, wo.ID, "Short Desc.", typeof (string),
							wo.DescriptionShort.ToString(), "");
						subProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

						//Full Description
						subProp = _SmartPropertyGrid.AppendManagedProperty(rootWO, wo.ID, "Work Details", typeof (string),
							wo.Description.ToString(), "");
						subProp.Property.Look = new PropertyMultilineEditLook();
						// Multiline look with three times the normal row height for long text.
						subProp.Property.HeightMultiplier = 3;
						subProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

						//Comments
						subProp = _SmartPropertyGrid.AppendManagedProperty(rootWO, wo.ID, "Comments", typeof (string),
							wo.Comments.ToString(), "");
						subProp.Property.Look = new PropertyMultilineEditLook();
						subProp.Property.HeightMultiplier = 3;
						subProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
					}
				}
				// After fitting the labels, an auto-fit ratio above 0.5 is reset to 0.4, so a
				// ratio of 0.6 becomes 0.4, while 0.45 is kept.
				this._SmartPropertyGrid.AdjustLabelColumn();
				if (this._SmartPropertyGrid.LabelColumnWidthRatio > 0.5)
				{
					this._SmartPropertyGrid.LabelColumnWidthRatio = 0.4;
				}
			}
			else
			{
				// Shown when a marking is selected but has no work orders; ClearSmartPropertyGrid
				// uses different wording for the no-selection case.
				rootWO = this._SmartPropertyGrid.AppendRootCategory(0, "No work orders entered");
			}
		}

		/// <summary>
		/// Placeholder used when no marking is selected and at the start of every selection change.
		/// </summary>
		private void ClearSmartPropertyGrid()
		{
			this._SmartPropertyGrid.Clear();
			this._SmartPropertyGrid.AppendRootCategory(0, "No Work Orders Found");
		}

	
		#endregion Private Methods

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// Unhooking exceptions are traced and swallowed so that base.Dispose still runs.
				try
				{
					if (this._PointMarkDataManager != null)
					{
						DataManager = null;
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking _CulvertDataManager events: " + ex.ToString(), typeof(WorkOrderListForm).Name);
				}
			}
			base.Dispose(disposing);
		}
		#endregion Dispose

		/// <summary>
		/// Counts the distinct markings linked to the work order; DBNull or null counts as 0, so
		/// only a count of 2 or more returns true.
		/// </summary>
		public bool HasMultipleAssetsAssignedToIt(int workOrderID)
		{
			object count = DAL.Inline.GetScalar(
			CoreUtils.GlobalUserInfo.ConnectionInfo,
				"SELECT COUNT(DISTINCT PointMarkID) FROM PMARK_WOPMARK WHERE WOItemID=@ID",
			"@ID", workOrderID);

			int countInt = count == DBNull.Value || count == null ? 0 : Convert.ToInt32(count);
			return countInt > 1;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The grid spans all three columns of the second row; Add sits in column 0, the
		/// right-anchored Lookups button in column 2, and the middle column takes the remaining
		/// width.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderListForm));
			this._AddWorkOrderButton = new System.Windows.Forms.Button();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._EditLookupsButton = new System.Windows.Forms.Button();
			this._LookupsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._ActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this._LookupsContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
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
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tableLayoutPanel1.SetColumnSpan(this._SmartPropertyGrid, 3);
			this._SmartPropertyGrid.CommentsHeight = 35;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 26);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(303, 497);
			this._SmartPropertyGrid.TabIndex = 3;
			this._SmartPropertyGrid.Text = "smartPropertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
			this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
			this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this._EditLookupsButton, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this._AddWorkOrderButton, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(309, 526);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// _EditLookupsButton
			// 
			this._EditLookupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._EditLookupsButton.AutoSize = true;
			this._EditLookupsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._EditLookupsButton.Location = new System.Drawing.Point(244, 0);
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
			this._LookupsContextMenuStrip.Name = "_LookupContextMenuStrip";
			this._LookupsContextMenuStrip.Size = new System.Drawing.Size(174, 26);
			// 
			// _ActivityToolStripMenuItem
			// 
			this._ActivityToolStripMenuItem.Name = "_ActivityToolStripMenuItem";
			this._ActivityToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this._ActivityToolStripMenuItem.Text = "Add/Edit Activity...";
			this._ActivityToolStripMenuItem.Click += new System.EventHandler(this._ActivityToolStripMenuItem_Click);
			// 
			// WorkOrderListForm
			// 
			this.AutoHidePortion = 0.999999999D;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(309, 526);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.Name = "WorkOrderListForm";
			this.TabText = "Work Orders";
			this.Text = "Work Orders";
			this.MouseEnter += new System.EventHandler(this.WorkOrderListForm_MouseEnter);
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this._LookupsContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Windows Form Designer generated code
	}
}
