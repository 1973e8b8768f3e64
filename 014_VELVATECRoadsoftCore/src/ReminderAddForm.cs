using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Reminder = VELVATEC.Roadsoft.Shared.OM.Reminder;

namespace VELVATEC.Roadsoft.Core
{
	public class ReminderAddForm : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
	{
		#region Constructor(s) & Destructor

		/// <summary>
		/// Default constructor for the Form.
		/// </summary>
		public ReminderAddForm(ViewManager viewManager)
		{
			InitializeComponent();

			this._ViewManager = viewManager;

			//Set the button images
			this._Cancel.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			this._Save.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.save;

			//Set the PropertyGrid style
			this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
		}

		/// <summary>
		/// Constructor for the form that takes an asset ID parameter.
		/// </summary>
		public ReminderAddForm(ViewManager viewManager, int assetID)
		{
			// _AssetID is set before InitializeComponent, but nothing reads it until the Load and
			// Save handlers, so the order here does not matter to the controls.
			this._AssetID = assetID;

			InitializeComponent();

			this._ViewManager = viewManager;

			//Set the button images
			this._Cancel.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			this._Save.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.save;

			//Set the PropertyGrid style
			this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
		}

		/// <summary>
		/// This constructor sets only _LayerType, not _ViewManager. That leaves
		/// GetDataTableOfSelectedIDs returning an empty table and keeps SaveReminderAssets on its
		/// last branch.
		/// </summary>
		public ReminderAddForm(RoadsoftLayerType layerType, int assetID)
		{
			this._AssetID = assetID;
	
			InitializeComponent();

			this._LayerType = layerType;

			//Set the button images
			this._Cancel.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			this._Save.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.save;

			//Set the PropertyGrid style
			this._SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
		}

		#endregion Constructor(s) & Destructor

		#region Fields

		/// <summary>
		/// Retains the reference to the Reminder om object currently being added/edited.
		/// </summary>
		private Reminder _Reminder;

		private ViewManager _ViewManager;
		/// <summary>
		/// When null, assets are taken from the map selection after asking. When set, this single
		/// asset is attached without asking.
		/// </summary>
		private int? _AssetID;
		/// <summary>
		/// Set only by the layer-type constructor. Otherwise the active layer's type decides
		/// whether the Road update in SaveReminderAssets runs.
		/// </summary>
		private RoadsoftLayerType _LayerType;

		#endregion Fields

		#region Methods

		#region Event Handlers

		/// <summary>
		/// Handles the Load event for the Form control.
		/// </summary>
		private void ReminderAddForm_Load(object sender, EventArgs e)
		{
			try
			{
				//Instantiate the om instance being edited
				_Reminder = new Reminder(CoreUtils.GlobalUserInfo.UserName);

				//Load properties into the grid
				this.PopulateSmartPropertyGrid();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Handles the Cancel button's Click event.
		/// Closes the dialog with a DialogResult of Cancel.
		/// </summary>
		private void _Cancel_Click(object sender, EventArgs e)
		{
			try
			{
				//Close the dialog
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Handles the Save button's Click event.
		/// Saves the OM object and then closes the dialog with a DialogResult of OK.
		/// </summary>
		private void _Save_Click(object sender, EventArgs e)
		{
			try
			{
				bool addSelectedFeatures = false;

				//Save the record to the db
				_Reminder.Save();

				// With no asset ID and a view manager, assets come only from the map selection.
				// Any other case goes to the else branch, including a set asset ID or a form built
				// with a layer type and no view manager.
				if (!_AssetID.HasValue && _ViewManager != null)
				{
					//The feature table of a builtin layer is named LayerName_FEA
					if (_ViewManager.CurrentView.ActiveLayer is BuiltinMapLayer)
					{
						// The _FEA table name is checked for an ID column first. Layers with no
						// such table or no ID column skip the prompt, and no assets are added.
						string tableName = ((LorlaRel.RENNORIX.DRAROVEL_Layer)_ViewManager.CurrentView.ActiveLayer.DRAROVELLayer).Name + "_FEA";
                        //is active layer in database?
                        if (LayerContainsIDColumn(tableName))
                        {
							DataTable selectedIDsTable = this.GetDataTableOfSelectedIDs();

							// Nothing is selected, or the table is empty, so the question is never
							// asked and the reminder is saved without assets.
							if (selectedIDsTable != null && selectedIDsTable.Rows.Count > 0)
							{
								string selection = "";
								// The layer type name plus "s" is used in both the message text
								// and the title, e.g. a layer type shown as "Sign" gives "Signs".
								selection = this._ViewManager.CurrentView.ActiveLayer.RSLayerType.ToString() + "s"; //Pluralize here since it goes in a message box

								DialogResult result = MessageBox.Show("Add currently selected "+selection+" to the reminder?", "Add Selected "+selection+"?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

							    if (result == DialogResult.Yes)
							    {
									addSelectedFeatures = true;
								}
							}
						}
					}
				}
				else
				{
					// The layer-type constructor leaves _ViewManager null, so this call takes the
					// branch that uses _LayerType instead of the active layer.
					this.SaveReminderAssets(_AssetID);
				}

				if (addSelectedFeatures)
				{
					//Save assets onto the reminder
					this.SaveReminderAssets(_AssetID);
				}

				//Close the dialog
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}



		private void _PropertyGrid_PropertySelected(object sender, VisualHint.SmartPropertyGrid.PropertySelectedEventArgs e)
		{
			//Adjust the size of the comments pane
			_SmartPropertyGrid.AdjustComments(true);
		}

		#endregion Event Handlers

		#region Helper Methods

		/// <summary>
		/// method used to find if there is an ID column in the database for current table
		/// </summary>
		/// <param name="layerName"></param>
		/// <returns></returns>
		private bool LayerContainsIDColumn(string layerName)
		{
			string sql = "SELECT 1 WHERE EXISTS ( SELECT * FROM Information_SCHEMA.columns WHERE Table_name=@tableName AND column_name='ID')";

			//object used to see if there is an ID column
			object outScalar = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, new object[] { "@tableName", layerName });

			// A null scalar, which means the column was not found, becomes 0. This gives false
			// instead of letting Convert throw.
			return (Convert.ToInt32(outScalar == null ? 0 : outScalar)) > 0 ? true : false;
		}

		/// <summary>
		/// Called to populate the SmartPropertyGrid.
		/// </summary>
		private void PopulateSmartPropertyGrid()
		{
			//Clear out the PropertyGrid
			_SmartPropertyGrid.Clear();

			//Append a category container to the property grid that will hold the properties
			VisualHint.SmartPropertyGrid.PropertyEnumerator categoryContainer = _SmartPropertyGrid.AppendRootCategory(0, "Reminder Data");

			string name;
			string documentation;

			//Append the various properties from the reminder
			VELVATEC.Roadsoft.Shared.SharedUtils.SmartPropertyGridInformation(out name, out documentation, () => _Reminder.CreatedBy);
			// CreatedBy and CreatedDate are filled from the constructor argument and are shown but
			// cannot be edited.
			_SmartPropertyGrid.AppendProperty(categoryContainer, 0, name, _Reminder, documentation, "The creator of the reminder.").Property.Value.ReadOnly = true;

			VELVATEC.Roadsoft.Shared.SharedUtils.SmartPropertyGridInformation(out name, out documentation, () => _Reminder.CreatedDate);
			_SmartPropertyGrid.AppendProperty(categoryContainer, 0, name, _Reminder, documentation, "Date when the reminder was created.").Property.Value.ReadOnly = true;

			VELVATEC.Roadsoft.Shared.SharedUtils.SmartPropertyGridInformation(out name, out documentation, () => _Reminder.ScheduledDate);
			_SmartPropertyGrid.AppendProperty(categoryContainer, 0, name, _Reminder, documentation, "Date when the reminder is to be raised.");

			VELVATEC.Roadsoft.Shared.SharedUtils.SmartPropertyGridInformation(out name, out documentation, () => _Reminder.Description);
			VisualHint.SmartPropertyGrid.PropertyEnumerator propertyContainer = _SmartPropertyGrid.AppendProperty(categoryContainer, 0, name, _Reminder, documentation, "A description of the reminder.", new Attribute[] { new EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)) });
			propertyContainer.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
			// Gives the description field ten row heights so multi-line text can be read without
			// scrolling.
			propertyContainer.Property.HeightMultiplier = 10;

			//Adjust the size of the comments pane
			_SmartPropertyGrid.AdjustComments(true);
		}

		/// <summary>
		/// Method used to get the IDs of the selected items on the active layer.
		/// </summary>
		/// <returns>Table holding the selected IDs.</returns>
		private DataTable GetDataTableOfSelectedIDs()
		{
			// Returns an empty table when there is no view manager, so callers see zero rows and
			// no prompt.
			if (_ViewManager != null)
			{
				string layerType = "";
				layerType = this._ViewManager.CurrentView.ActiveLayer.RSLayerType.ToString();

				List<object> spParameters = new List<object>()
										{ "@layerName", layerType,
										  "@sessionID", CoreUtils.GlobalUserInfo.SessionID};

				// Passes the 900-second command timeout, the same one used for the save procedure,
				// because selections on large layers can be big.
				return DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.DataInterface_GetSelectedIDs", 900, spParameters.ToArray());
			}

			return new DataTable();
		}

		/// <summary>
		/// Method used to save asset to the newly created reminder.
		/// </summary>
		private void SaveReminderAssets(int? assetID)
		{
			// With no asset ID, the selection is saved by the stored procedure using the current
			// session ID. It relies on the same session-scoped selection that
			// GetDataTableOfSelectedIDs read, so both calls must use the same SessionID.
			if (!assetID.HasValue)//if this is the case we are using the stored procedure
			{
				RoadsoftLayerType layerType = this._ViewManager.CurrentView.ActiveLayer.RSLayerType;

				List<object> spParameters = new List<object>()
										{ "@reminderID", _Reminder.ID,
										  "@layerTypeID", layerType.ID,
										  "@sessionID", CoreUtils.GlobalUserInfo.SessionID};

				DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.Reminder_SaveSelectedAssets", 900, spParameters.ToArray()); //Increased Command timeout to 900
			}
			else if (_ViewManager != null)
			{
				RoadsoftLayerType layerType = this._ViewManager.CurrentView.ActiveLayer.RSLayerType;

				// PRNo -1 and MP -1.00 are placeholder values. Only the Road update below
				// overwrites them.
				string sql = @"INSERT INTO Reminder_Assets (ReminderID, LayerTypeID, AssetID, PRNo, MP)
                                          VALUES(@ReminderID, @LayerTypeID, @AssetID, -1, -1.00); ";

				DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, new object[] { "@ReminderID", _Reminder.ID,
																										 "@LayerTypeID", layerType.ID,
																										 "@AssetID", assetID });
			}
			else
			{
				string sql = @"INSERT INTO Reminder_Assets (ReminderID, LayerTypeID, AssetID, PRNo, MP)
                                          VALUES(@ReminderID, @LayerTypeID, @AssetID, -1, -1.00); ";

				DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, new object[] { "@ReminderID", _Reminder.ID,
																									   "@LayerTypeID", _LayerType.ID,
																									   "@AssetID", assetID });
			}

			//if the layer type is Road we want to access road_segment for looking up pr_no & bmp
			//each asset added to reminder assets will now have an updated
			//pr_no and bmp through road_segment_id
			if ((_ViewManager != null ? this._ViewManager.CurrentView.ActiveLayer.RSLayerType : _LayerType) == RoadsoftLayerType.Road)
			{
				// Runs after either insert path and covers every row for this reminder, so rows
				// added from the selection or from a single asset all get the segment's route and
				// milepost. Rows with no matching ROAD_Segment ID keep the -1 placeholders.
				string sql = @"UPDATE Reminder_Assets SET PRNo=s.PRNo, MP=s.Bmp
                           FROM Reminder_Assets a 
	                           INNER JOIN ROAD_Segment s ON a.AssetID=s.ID
                           WHERE a.ReminderID=@ReminderID ";

				DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 900, new object[] { "@ReminderID", _Reminder.ID });
			}
		}

		#endregion Helper Methods

		#endregion Methods

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;


		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReminderAddForm));
			this.EditTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this.EditFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._Cancel = new System.Windows.Forms.Button();
			this._Save = new System.Windows.Forms.Button();
			this.EditTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this.EditFlowLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// EditTableLayoutPanel
			// 
			this.EditTableLayoutPanel.ColumnCount = 1;
			this.EditTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.EditTableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
			this.EditTableLayoutPanel.Controls.Add(this.EditFlowLayoutPanel, 0, 1);
			this.EditTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EditTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.EditTableLayoutPanel.Name = "EditTableLayoutPanel";
			this.EditTableLayoutPanel.RowCount = 2;
			this.EditTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.EditTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.EditTableLayoutPanel.Size = new System.Drawing.Size(360, 483);
			this.EditTableLayoutPanel.TabIndex = 1;
			// 
			// _PropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SmartPropertyGrid.CommentsHeight = 70;
			this._SmartPropertyGrid.CommentsVisibility = true;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
			this._SmartPropertyGrid.Name = "_PropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Return;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(354, 434);
			this._SmartPropertyGrid.TabIndex = 0;
			this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Focus;
			this._SmartPropertyGrid.Text = "PropertyGrid";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.PropertyNameAndValue;
			this._SmartPropertyGrid.PropertySelected += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertySelectedEventHandler(this._PropertyGrid_PropertySelected);
			// 
			// EditFlowLayoutPanel
			// 
			this.EditFlowLayoutPanel.Controls.Add(this._Cancel);
			this.EditFlowLayoutPanel.Controls.Add(this._Save);
			this.EditFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EditFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.EditFlowLayoutPanel.Location = new System.Drawing.Point(3, 443);
			this.EditFlowLayoutPanel.Name = "EditFlowLayoutPanel";
			this.EditFlowLayoutPanel.Size = new System.Drawing.Size(354, 37);
			this.EditFlowLayoutPanel.TabIndex = 0;
			// 
			// _Cancel
			// 
			this._Cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Cancel.Location = new System.Drawing.Point(271, 3);
			this._Cancel.Name = "_Cancel";
			this._Cancel.Size = new System.Drawing.Size(80, 26);
			this._Cancel.TabIndex = 2;
			this._Cancel.Text = "Cancel";
			this._Cancel.UseVisualStyleBackColor = true;
			this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
			// 
			// _Save
			// 
			this._Save.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._Save.Location = new System.Drawing.Point(185, 3);
			this._Save.Name = "_Save";
			this._Save.Size = new System.Drawing.Size(80, 26);
			this._Save.TabIndex = 1;
			this._Save.Text = "Save";
			this._Save.UseVisualStyleBackColor = true;
			this._Save.Click += new System.EventHandler(this._Save_Click);
			// 
			// ReminderAddForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(360, 483);
			this.Controls.Add(this.EditTableLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReminderAddForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Reminder";
			this.Load += new System.EventHandler(this.ReminderAddForm_Load);
			this.EditTableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this.EditFlowLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private System.Windows.Forms.TableLayoutPanel EditTableLayoutPanel;
		private System.Windows.Forms.FlowLayoutPanel EditFlowLayoutPanel;
		private System.Windows.Forms.Button _Cancel;
		private System.Windows.Forms.Button _Save;
		#endregion
	}
}
