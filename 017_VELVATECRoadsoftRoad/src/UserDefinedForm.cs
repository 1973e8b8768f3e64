/*
 * Shows four user-defined fields of the current road segment in a property grid and lets users
 * rename those fields and edit their lookup lists. The field labels come from a single-row
 * reference table and are kept in four string fields. PopulateData rebuilds the grid from those
 * labels and the current segment. On first display and on a parent refresh, the labels are
 * reloaded before the data; a segment change or an undo reloads only the data. Clicking a link
 * either renames a field through an input box and a stored procedure, or opens the lookup editor,
 * first requiring a label if the field still shows the default text.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using C1.Win.C1Gauge;

using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;

using VELVATEC.Common.DB;
using VELVATEC.Common.MessageFilters;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Shared.Forms;

using VisualHint.SmartPropertyGrid;


using DropDownForm = DALRINOR.Common.WinForms.DropDownForm;


namespace VELVATEC.Roadsoft.Road
{
	/// <summary>
	/// Dockable form showing the user-defined fields of the current segment.
	/// </summary>
	public class UserDefinedForm : RSLDCBaseDockableForm
	{
		#region DataMembers

		/// <summary>
		/// Supplies CurrentSegment and raises the segment events that trigger a rebuild of the
		/// grid.
		/// </summary>
		private RoadDataManager _RoadDataManager;
		private ViewManager _ViewManager;

		/// <summary>
		/// Kept so that Dispose can unhook the RefreshForms handler.
		/// </summary>
		private RoadModuleDockParentForm _Parent;

		//Generic active lables
		private string _Generic1Label;
		/// <summary>
		/// The Generic1 to Generic4 labels stay null until PopulateUserDefinedLabels runs. They
		/// name the grid rows, appear in the link texts and are compared with DEFAULT_LABEL.
		/// </summary>
		private string _Generic2Label;
		private string _Generic3Label;
		private string _Generic4Label;

		/// <summary>
		/// Label text that counts as unset; it is compared ignoring case before the lookup editor
		/// may open.
		/// </summary>
		private const string DEFAULT_LABEL = "For User to Define";

		#endregion

		#region Construction / Destruction

		public UserDefinedForm(RoadModuleDockParentForm parent, RoadDataManager roadDataManager, ViewManager viewManager)
		{
			//Build the GUI
			this.InitializeComponent();

			// Applied after InitializeComponent so that it acts on the grid the designer created.
			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
			
			//Initialize
			_RoadDataManager = roadDataManager;
			_Parent = parent;

			// Paired with the unsubscription in Dispose, so the parent stops calling into a
			// disposed form.
			_Parent.RefreshForms += new EventHandler(_Parent_RefreshForms);

			//Subscribe to important events
			_RoadDataManager.CurrentSegmentChanged += new RoadDataManager.CurrentSegmentChangedEventHandler(_RoadDataManager_SegmentSelectionChanged);
			// Undo restores segment values, so the grid must be rebuilt; both segment handlers are
			// removed again in Dispose.
			_RoadDataManager.SegmentChangesUndone += new EventHandler(_RoadDataManager_SegmentChangesUndone);

			_ViewManager = viewManager;

			// Passing false keeps construction free of any dialog. Any permission other than Edit
			// disables the whole grid.
			if (!this.GetWritePermissions(false))//this is user viewing and not able to edit
			{
				_SmartPropertyGrid.Enabled = false;
			}

		}


		/// <summary>
		/// Overridden Dispose Method
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Handlers and components are released only on explicit disposal; base.Dispose still
			// runs on both paths.
			if (disposing)
			{
				_Parent.RefreshForms -= new EventHandler(_Parent_RefreshForms);

				// Dispose of components, if they are not null.
				if (this.components != null)
				{
					components.Dispose();
				}

				// If the _RoadDataManager is not null, unsubscribe from some events.
				if (_RoadDataManager != null)
				{
					// Each unhook has its own try block, so a failure in the first still lets the
					// second run and Dispose reach base.Dispose. Failures are only traced.
					try
					{
						//make sure we remove the handler for this event.
                        _RoadDataManager.CurrentSegmentChanged -= new RoadDataManager.CurrentSegmentChangedEventHandler(_RoadDataManager_SegmentSelectionChanged);
					}
					catch (Exception ex)
					{
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking _RoadDataManager.SelectionChanged: " + ex.ToString(), this.GetType().Name);
					}

					try
					{
						_RoadDataManager.SegmentChangesUndone -= new EventHandler(_RoadDataManager_SegmentChangesUndone);
					}
					catch (Exception ex)
					{
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unhooking _RoadDataManager.SegmentChangesUndone: " + ex.ToString(), this.GetType().Name);
					}
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Form Designer generated code

		/// <summary>
		///  The control that shows the attributes.
		/// </summary>
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SmartPropertyGrid.CommentsHeight = 70;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Enter;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(360, 387);
			this._SmartPropertyGrid.TabIndex = 7;
			this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Down;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.Default;
			this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
			this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
			// 
			// UserDefinedForm
			// 
			this.AutoHidePortion = 0.4;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(360, 387);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this._SmartPropertyGrid);
			this.Icon = VELVATEC.Roadsoft.Road.Properties.Resources.generic_icon;
			this.Name = "UserDefinedForm";
			this.Text = "User-Defined";
			this.Shown += new System.EventHandler(this.Form_Shown);
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region Populate Methods

		/// <summary>
		/// Occurs when the form is first displayed.
		/// </summary>
		private void Form_Shown(object sender, EventArgs e)
		{
			// Labels must be loaded first because PopulateData uses them as row names and inside
			// the link texts.
			try
			{
				this.PopulateUserDefinedLabels();
				this.PopulateData();
			}
			catch (Exception ex)
			{
				// Errors from the database read or the grid build are shown to the user instead of
				// escaping the Shown event.
				CommonUtils.DisplayException(ex, this);
			}
		}


		/// <summary>
		/// Occurs when the RoadDataManager notifies that its segment has been undone.
		/// </summary>
		private void _RoadDataManager_SegmentChangesUndone(object sender, EventArgs e)
		{
			// Labels are not touched by an undo, so only the data is reloaded.
			this.PopulateData();
		}


		/// <summary>
		/// Occurs when a segment is selected.
		/// </summary>
		/// <param name="previousSegment">The segment that
		/// was previously selected.</param>
		private void _RoadDataManager_SegmentSelectionChanged(Segment previousSegment)
		{
			try
			{
				// previousSegment is not needed; the grid is always rebuilt from CurrentSegment.
				this.PopulateData();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Occurs when a hyperlink property in the grid is clicked.
		/// </summary>
		private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			try
			{
				// Determine which property was clicked.
				PropertyIDs propertyId = (PropertyIDs)e.PropertyEnum.Property.Id;
				// Link rows carry the negative PropertyIDs values set in PopulateData; value rows
				// carry the segment ID instead.
				switch (propertyId)
				{
					case PropertyIDs.Generic1Items:
						// A field still on the default label must get a real label before its
						// lookup can be edited. Example: the label is "For User to Define" and the
						// user presses OK and types "Culvert Type"; ChangeLabel saves it and
						// returns true, then the zlkROAD_InvGeneric1 editor opens. Pressing
						// Cancel, or re-entering the same text in any case, returns without
						// opening the editor.
						if (_Generic1Label.EqualsIgnoreCase(DEFAULT_LABEL))//no label has been set yet
						{
							//make sure user wants to set the label
							if(MessageBox.Show(this, "You must first define the user-defined field label.",
								"Edit User-Defined Lookup",
								MessageBoxButtons.OKCancel, 
								MessageBoxIcon.Information) == DialogResult.Cancel)
							{
								return;
							}

							if(!this.ChangeLabel(PropertyIDs.Generic1Label))//make change label form
							{
								return;//user canceled
							}
						}

						// The table name selects which Generic lookup ShowLookUp edits.
						ShowLookUp("zlkROAD_InvGeneric1");
						break;

					// Same rule as Generic1, applied to the second field and its lookup table.
					case PropertyIDs.Generic2Items:
						if (_Generic2Label.EqualsIgnoreCase(DEFAULT_LABEL))//no label has been set yet
						{
							//make sure user wants to set the label
							if(MessageBox.Show(this, "You must first define the user-defined field label.",
								"Edit User-Defined Lookup",
								MessageBoxButtons.OKCancel, 
								MessageBoxIcon.Information) == DialogResult.Cancel)
							{
								return;
							}

							if(!this.ChangeLabel(PropertyIDs.Generic2Label))//make change label form
							{
								return;//user canceled
							}
						}

						ShowLookUp("zlkROAD_InvGeneric2");
						break;
					// Same rule for the third field.
					case PropertyIDs.Generic3Items:
						if (_Generic3Label.EqualsIgnoreCase(DEFAULT_LABEL))//no label has been set yet
						{
							//make sure user wants to set the label
							if(MessageBox.Show(this, "You must first define the user-defined field label.",
								"Edit User-Defined Lookup",
								MessageBoxButtons.OKCancel, 
								MessageBoxIcon.Information) == DialogResult.Cancel)
							{
								return;
							}

							if(!this.ChangeLabel(PropertyIDs.Generic3Label))//make change label form
							{
								return;//user canceled
							}
						}

						ShowLookUp("zlkROAD_InvGeneric3");
						break;
					// Same rule for the fourth field.
					case PropertyIDs.Generic4Items:
						if (_Generic4Label.EqualsIgnoreCase(DEFAULT_LABEL))//no label has been set yet
						{
							//make sure user wants to set the label
							if(MessageBox.Show(this, "You must first define the user-defined field label.",
								"Edit User-Defined Lookup",
								MessageBoxButtons.OKCancel, 
								MessageBoxIcon.Information) == DialogResult.Cancel)
							{
								return;
							}

							if(!this.ChangeLabel(PropertyIDs.Generic4Label))//make change label form
							{
								return;//user canceled
							}
						}

						ShowLookUp("zlkROAD_InvGeneric4");
						break;

					// A direct rename needs no follow-up, so the result of ChangeLabel is ignored.
					case PropertyIDs.Generic1Label:
						this.ChangeLabel(PropertyIDs.Generic1Label);
						break;

					case PropertyIDs.Generic2Label:
						this.ChangeLabel(PropertyIDs.Generic2Label);
						break;

					case PropertyIDs.Generic3Label:
						this.ChangeLabel(PropertyIDs.Generic3Label);
						break;

					case PropertyIDs.Generic4Label:
						this.ChangeLabel(PropertyIDs.Generic4Label);
						break;

				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}

		}


		/// <summary>
		/// Occurs when the mouse cursor enters the grid.
		/// </summary>
		private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
		{
			// Refits the label column each time the cursor enters, since label lengths change
			// after a rename.
			_SmartPropertyGrid.AdjustLabelColumn();
		}

		/// <summary>
		/// Occurs when the parent asks its forms to refresh.
		/// </summary>
		private void _Parent_RefreshForms(object sender, EventArgs e)
		{
			this.PopulateUserDefinedLabels();
			this.PopulateData();
		}

		/// <summary>
		/// Puts data from the selected segment into the GUI
		/// </summary>
		private void PopulateData()
		{

			// Clearing first stops repeated rebuilds from stacking duplicate rows.
			_SmartPropertyGrid.Clear();

			// With no segment, only a placeholder category is shown and no field rows are built.
			if (_RoadDataManager.CurrentSegment == null)
			{
				_SmartPropertyGrid.AppendRootCategory(0, "No Segment Selected");
				return ;
			}

			// The segment ID becomes the property id of each value row, keeping it apart from the
			// negative link ids.
			int pid = _RoadDataManager.CurrentSegment.ID;

			PropertyEnumerator catUserDefined = _SmartPropertyGrid.AppendRootCategory(0, "User Defined Fields");

			PropertyEnumerator temp;
			PropertyEnumerator link;

			// The row edits the Generic1 member of the segment's GenericFields, with choices drawn
			// from Generic1Lookup. Both links are children of this value row because temp still
			// refers to it when the second link is appended. The same pattern repeats for fields 2
			// to 4.
			temp = _SmartPropertyGrid.AppendProperty(catUserDefined, pid, _Generic1Label, _RoadDataManager.CurrentSegment.GenericFields, "Generic1", "",
				new PropertyValueDisplayedAsAttribute(false, Lookups.Generic1Lookup.ToArray()));
			link = _SmartPropertyGrid.AppendHyperLinkProperty(temp, (int)PropertyIDs.Generic1Items, String.Format("Add/Edit {0} Type...", _Generic1Label), "");
			temp = _SmartPropertyGrid.AppendHyperLinkProperty(temp, (int)PropertyIDs.Generic1Label, "Change Label...", "");

			_SmartPropertyGrid.ExpandProperty(link, false);

			temp = _SmartPropertyGrid.AppendProperty(catUserDefined, pid, _Generic2Label, _RoadDataManager.CurrentSegment.GenericFields, "Generic2", "",
				new PropertyValueDisplayedAsAttribute(false, Lookups.Generic2Lookup.ToArray()));
			link = _SmartPropertyGrid.AppendHyperLinkProperty(temp, (int)PropertyIDs.Generic2Items, String.Format("Add/Edit {0} Type...", _Generic2Label), "");
			temp = _SmartPropertyGrid.AppendHyperLinkProperty(temp, (int)PropertyIDs.Generic2Label, "Change Label...", "");

			_SmartPropertyGrid.ExpandProperty(link, false);

			temp = _SmartPropertyGrid.AppendProperty(catUserDefined, pid, _Generic3Label, _RoadDataManager.CurrentSegment.GenericFields, "Generic3", "",
				new PropertyValueDisplayedAsAttribute(false, Lookups.Generic3Lookup.ToArray()));
			link = _SmartPropertyGrid.AppendHyperLinkProperty(temp, (int)PropertyIDs.Generic3Items, String.Format("Add/Edit {0} Type...", _Generic3Label), "");
			temp = _SmartPropertyGrid.AppendHyperLinkProperty(temp, (int)PropertyIDs.Generic3Label, "Change Label...", "");

			_SmartPropertyGrid.ExpandProperty(link, false);

			temp = _SmartPropertyGrid.AppendProperty(catUserDefined, pid, _Generic4Label, _RoadDataManager.CurrentSegment.GenericFields, "Generic4", "",
				new PropertyValueDisplayedAsAttribute(false, Lookups.Generic4Lookup.ToArray()));
			link = _SmartPropertyGrid.AppendHyperLinkProperty(temp, (int)PropertyIDs.Generic4Items, String.Format("Add/Edit {0} Type...", _Generic4Label), "");
			temp = _SmartPropertyGrid.AppendHyperLinkProperty(temp, (int)PropertyIDs.Generic4Label, "Change Label...", "");

			_SmartPropertyGrid.ExpandProperty(link, false);

			// Fitted once after all rows exist so the widest label is taken into account.
			_SmartPropertyGrid.AdjustLabelColumn();
		}

		/// <summary>
		/// Poplates the Label Variables
		/// </summary>
		private void PopulateUserDefinedLabels()
		{
			// The labels are re-queried on every call, so renames made elsewhere show up after a
			// refresh.
			using (DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
				"SELECT InvLblGen1, InvLblGen2, InvLblGen3, InvLblGen4 from ROAD_GenericRef ", null))
			{
				// Zero or several rows throw; Form_Shown catches the exception and displays it.
				if (dt.Rows.Count != 1)
				{
					throw new RoadOMException(dt.Rows.Count.ToString() + " rows returned when 1 was expected.");
				}
				//Should only have 1 row back
				DataRow dr = dt.Rows[0];
				// A NULL column becomes an empty string through DBNull.ToString.
				_Generic1Label = dr["InvLblGen1"].ToString();
				_Generic2Label = dr["InvLblGen2"].ToString();
				_Generic3Label = dr["InvLblGen3"].ToString();
				_Generic4Label = dr["InvLblGen4"].ToString();
			}
		}

		/// <summary>
		/// Occurs when attempting to cahnge a label. Shows form and then changes DB
		/// </summary>
		private bool ChangeLabel(PropertyIDs id)
		{
			
			string newLabel;

			// The text is trimmed before both checks. A blank entry such as "   " is rejected, and
			// so is a label whose trimmed length is 26 characters.
			InputBoxValidatingHandler labelValidator = delegate(InputBoxValidatingArgs e)
			{
				if (String.IsNullOrEmpty(e.Text.Trim()))
				{
					e.Cancel = true;
					e.Message = "Must specify a label.";
					return;
				}
				else if (e.Text.Trim().Length > 25)
				{
					e.Cancel = true;
					e.Message = "Label cannot be longer than 25 characters.";
					return;
				}

				return;
			};
				
			try
			{
				// Set to the field number 1 to 4 and sent as @ID to the update procedure.
				int genirc = 0; //set in switch

				switch(id)
				{
					case PropertyIDs.Generic1Label:
						// Cancel, or a label equal to the current one ignoring case, returns false
						// without touching the database.
						if (InputBoxForm.Show("Specify Label", "Please specify a label for this User-Defined field.", 
							_Generic1Label, labelValidator, out newLabel)
							== DialogResult.Cancel || newLabel.EqualsIgnoreCase(_Generic1Label))
						{
							return false;
						}

						_Generic1Label = newLabel;
						// Keeps the lookup's name in step with the field label.
						Lookups.Generic1Lookup.LookupName = newLabel;
						genirc = 1;
						break;

					case PropertyIDs.Generic2Label:
						if (InputBoxForm.Show("Specify Label", "Please specify a label for this User-Defined field.", 
							_Generic2Label, labelValidator, out newLabel)
							== DialogResult.Cancel || newLabel.EqualsIgnoreCase(_Generic2Label))
						{
							return false;
						}

						_Generic2Label = newLabel;
						Lookups.Generic2Lookup.LookupName = newLabel;
						genirc = 2;
						break;

					case PropertyIDs.Generic3Label:
						if (InputBoxForm.Show("Specify Label", "Please specify a label for this User-Defined field.", 
							_Generic3Label, labelValidator, out newLabel)
							== DialogResult.Cancel || newLabel.EqualsIgnoreCase(_Generic3Label))
						{
							return false;
						}

						_Generic3Label = newLabel;
						Lookups.Generic3Lookup.LookupName = newLabel;
						genirc = 3;
						break;

					case PropertyIDs.Generic4Label:
						if (InputBoxForm.Show("Specify Label", "Please specify a label for this User-Defined field.", 
							_Generic4Label, labelValidator, out newLabel)
							== DialogResult.Cancel || newLabel.EqualsIgnoreCase(_Generic4Label))
						{
							return false;
						}

						_Generic4Label = newLabel;
						Lookups.Generic4Lookup.LookupName = newLabel;
						genirc = 4;
						break;
					
					// Ids that are not label ids return false without showing an input box.
					default:
						return false;
				}

				// Persists the new label, then rebuilds the grid so the row name and link text
				// show it.
				DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_GenericUpdateLabel",
					 "@ID", genirc, "@NewLabel", newLabel);
				this.PopulateData();

				return true;
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
				return false;
			}
		}


		/// <summary>
		/// Shows the enhanced lookup editor for the given lookup table.
		/// </summary>
		private void ShowLookUp(string tableName)
		{
			// The user's Road module access is passed to the editor along with the lookup.
			ModulePermissions roadAccess = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

			switch (tableName)
			{
				case "zlkROAD_InvGeneric1":
					EnhancedLookupTableEditForm.EditLookup(VELVATEC.Roadsoft.Road.OM.Lookups.Instance.ModuleType, VELVATEC.Roadsoft.Road.OM.Lookups.Generic1Lookup, roadAccess);
					// Set after every edit session, whether or not the editor changed anything.
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;

				case "zlkROAD_InvGeneric2":
					EnhancedLookupTableEditForm.EditLookup(VELVATEC.Roadsoft.Road.OM.Lookups.Instance.ModuleType, VELVATEC.Roadsoft.Road.OM.Lookups.Generic2Lookup, roadAccess);
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;
		
				case "zlkROAD_InvGeneric3":
					EnhancedLookupTableEditForm.EditLookup(VELVATEC.Roadsoft.Road.OM.Lookups.Instance.ModuleType, VELVATEC.Roadsoft.Road.OM.Lookups.Generic3Lookup, roadAccess);
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;
	
				case "zlkROAD_InvGeneric4":
					EnhancedLookupTableEditForm.EditLookup(VELVATEC.Roadsoft.Road.OM.Lookups.Instance.ModuleType, VELVATEC.Roadsoft.Road.OM.Lookups.Generic4Lookup, roadAccess);
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;

				// Unknown table names open nothing.
				default:
					break;
			}
		}

		#endregion

		#region Actions

		/// <summary>
		/// Only ModulePermissions.Edit counts as write access; any other level returns false,
		/// showing a message only when requested.
		/// </summary>
		private bool GetWritePermissions(bool showMessage)
		{
			//make sure that this user has write
			if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] != ModulePermissions.Edit)
			{
				if (showMessage)
				{
					MessageBox.Show("You do not have write permissions for the Road Layer",
						"Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				return false;
			}

			return true;
		}
		#endregion

		#region PropertyIDs Enumeration

		/// <summary>
		/// Enumeration representing the properties user can change.
		/// </summary>
		private enum PropertyIDs : int
		{
			/// <summary>
			/// Negative ids mark the link rows: -1 to -4 open the lookup editors and -5 to -8
			/// rename the labels.
			/// </summary>
			Generic1Items = -1,
			Generic2Items = -2,
			Generic3Items = -3,
			Generic4Items = -4,

			Generic1Label = -5,
			Generic2Label = -6,
			Generic3Label = -7,
			Generic4Label = -8,
		}
		#endregion
	}
}
