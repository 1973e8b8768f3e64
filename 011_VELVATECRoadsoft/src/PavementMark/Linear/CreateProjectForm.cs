/*
 * A dialog that builds a new pavement-marking project, saves it, and assigns it to road segments.
 * The segments come either from a filter built in the embedded filter control or from the current
 * map selection, depending on the mode passed to the constructor. A property grid edits a default
 * Project in place, and a dictionary maps each grid row's internal ID back to a Field value so
 * validation can highlight missing entries. On Save, the lookup-backed text fields are synced, the
 * Project and the selection are validated, and Project.Create saves the project. The segments are
 * then attached by a stored procedure or by the Project itself, and the linear-marking data
 * manager receives the new project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.PavementMark.OM;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
	public class CreateProjectForm : RSLDCBaseForm
	{
		#region Private Fields

		/// <summary>
		/// Negative values serve as the grid property IDs passed to AppendProperty. The hyperlink
		/// handler casts a clicked property's Id back to this enum, so each value must stay unique.
		/// The AddTo* members identify the "Edit" hyperlink rows, not data rows.
		/// </summary>
		private enum Field {ActualCost = -1, ActualMaterial = -2, CompletionDate = -3, Contractor = -4, EstimatedCompletionDate = -5, EstimatedCost = -6, EstimatedMaterial = -7, EnteredDate = -8,
												ID = -9, MaterialUnits = -10, Priority = -11, ProjectNumber = -12, ProjectReason = -13, ShortDesc = -14, Status = -15, MaterialUnitss = -16,
												AddToContractor = -17, AddToMaterialUnits = -18, AddToProjectNumber = -19, EstimatedVolumeMaterial = -20, VolumeMaterialUnit = -21,
												Material = -22, AddToMaterial = -23};

		/// <summary>
		/// Keyed by the internal property ID that SmartPropertyGridInformation returns for each
		/// Project member. ValidateProject uses it to turn an unmet requirement name into a grid
		/// row. It is cleared and refilled on every PopulateSmartPropertyGrid call, because
		/// Dictionary.Add throws on a duplicate key.
		/// </summary>
		private readonly Dictionary<string, Field> _PropDictionary = new Dictionary<string, Field>();
		/// <summary>
		/// Fixed at construction. It chooses the layout, whether ValidateSelection checks filter
		/// results, and which branch of the save logic attaches segments.
		/// </summary>
		private readonly Use _CreationType;
		private LinearMarkFilterBuilder _FilterBuilder;
		private ViewManager _ViewManager;
		private BuiltinMapLayer _MapLayer;
		private LookupManager _LookupManager;
		private Color _ColorRequired = Color.LightGoldenrodYellow;
		/// <summary>
		/// Decides whether the lookup "Edit" hyperlinks appear (DataEntry product only). It
		/// supplies the current segment and the known project list used after a filter save, and it
		/// receives the newly created project.
		/// </summary>
		VELVATEC.PavementMark.Shared.Linear.LinearMarkDataManagerBase _LMDataManager;
		#endregion

		#region Public Properties

		public enum Use
		{
			Filter,
			Map
		}

		/// <summary>
		/// The object the grid rows read and write. Saving replaces it with the instance returned
		/// by Project.Create.
		/// </summary>
		public Project Project { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Everything that depends on the Project, the filter builder or the creation type must be
		/// set before PopulateSmartPropertyGrid runs at the end. The grid's rows bind to
		/// this.Project as it stands at that point.
		/// </summary>
		public CreateProjectForm(ViewManager viewManager, Use creationType, VELVATEC.PavementMark.Shared.Linear.LinearMarkDataManagerBase lmDataManagerBase)
		{
			InitializeComponent();

			this._CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			this._SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

			var style = SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments;
			this._SmartPropertyGrid.SetStyle(style);
			this._SmartPropertyGrid.SetTabStopOnUnits();

			this._FilterBuilder = new LinearMarkFilterBuilder();
			this._LookupManager = new LookupManager();

			// The text fields shown in the grid's edit lists start as the names of the default
			// lookup values. The Sync* calls later turn that text back into lookup objects.
			this.Project = Project.Default();
			this.Project.ProjectNumberString = this.Project.ProjectNumber.Name;
			this.Project.ContractorString = this.Project.Contractor.Name;
			this.Project.MaterialString = this.Project.Material.Name;

			this._ViewManager = viewManager;
			// The cast assumes the current view holds a BuiltinMapLayer for linear pavement
			// marking. The layer's FilterID is used when the filter is applied on save.
			this._MapLayer = (BuiltinMapLayer)viewManager.CurrentView.MapLayers[RoadsoftLayerType.LinearPavementMarking];
			this._FilterBuilder.SetMapLayer((BuiltinMapLayer)viewManager.CurrentView.MapLayers[RoadsoftLayerType.LinearPavementMarking]);

			this._FilterBuilderControl.Initialize(_FilterBuilder);

			this._SmartPropertyGrid.HyperLinkPropertyClicked += this._SmartPropertyGrid_HyperLinkPropertyClicked;

			this._CreationType = creationType;

			this._LMDataManager = lmDataManagerBase;

			// Any value other than Filter or Map throws here, before the grid is built. The save
			// and validation switches throw the same way.
			switch(creationType)
			{
				case Use.Filter:
					this.SetUseFilter();
					this.Text = "Create Project from Filter";
					break;
				case Use.Map:
					this.SetUseMap();
					this.Text = "Create Project from Selection";
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			this.PopulateSmartPropertyGrid();

			// Adjust window size
			int maxHeight = Screen.GetWorkingArea(this).Height;
			// Keeps the dialog on screen. For example, with a 700-pixel working area, a 760-pixel
			// form is cut to 630, which is 90% of the working area, not the area's full height.
			if(this.Height > maxHeight)
			{
				this.Height = Convert.ToInt32(maxHeight * 0.9);
			}
		}

		#endregion

		#region Validation Methods

		/// <summary>
		/// Returns false and shows a message on the first failing group. Missing required values
		/// are checked first, and each one turns its grid row red. Only then are the three date
		/// fields checked against the SQL smalldatetime range.
		/// </summary>
		private bool ValidateProject()
		{
			BindingList<string> unmetRequirements;

			// UnmetRequirements returns property IDs, which the grid dictionary translates into
			// Field row IDs for FindProperty.
			if(!(unmetRequirements = this.Project.UnmetRequirements()).IsEmpty())
			{
				// Set the attention getters...
				foreach(string requirement in unmetRequirements)
				{
					Field field;
					this._PropDictionary.TryGetValue(requirement, out field);
					this._SmartPropertyGrid.FindProperty((int)field).Property.ForeColor = Color.Red;
				}

				MessageBox.Show(this, "Please fill missing data.", "Cannot Save", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			var invalidDateFields = new List<string>();

			if(!SharedUtils.IsValidSmallDateTime(this.Project.EnteredDate))
			{
				invalidDateFields.Add("Entered Date");
			}
			if(!SharedUtils.IsValidSmallDateTime(this.Project.EstimatedCompletionDate))
			{
				invalidDateFields.Add("Estimated Completion Date");
			}
			if(!SharedUtils.IsValidSmallDateTime(this.Project.CompletionDate))
			{
				invalidDateFields.Add("Completion Date");
			}

			if(invalidDateFields.Count > 0)
			{
				// Show error and return

				string message = "";
				string caption = "Invalid Date";

				// The three date checks can produce one to three names, and the message lists them
				// in that order. For example, invalid Entered and Completion dates give "…for the
				// "Entered Date" and "Completion Date" fields." with the caption "Invalid Dates".
				switch(invalidDateFields.Count)
				{
					case 1:
						message = "Please select a valid date for the \"" + invalidDateFields[0] + "\" field.";
						break;
					case 2:
						message = "Please select a valid date for the \"" + invalidDateFields[0] + "\" and \"" + invalidDateFields[1] + "\" fields.";
						caption += "s";
						break;
					case 3:
						message = "Please select a valid date for the \"" + invalidDateFields[0] + "\", \"" + invalidDateFields[1] + "\", and \"" + invalidDateFields[2] + "\" fields.";
						caption += "s";
						break;
				}

				MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

				return false;
			}

			return true;
		}

		/// <summary>
		/// In Filter mode the records come from the filter builder after the save handler has
		/// applied it. A null result is treated as "no filter chosen", and an empty table as
		/// "nothing matched". Map mode does no check here.
		/// </summary>
		private bool ValidateSelection()
		{
			switch(this._CreationType)
			{
				case Use.Filter:
					DataTable records = this._FilterBuilder.RetrieveRecords();

					if(records == null)
					{
						MessageBox.Show(this, "Please select filter to apply the project to.", "Cannot Save", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
					else if(records.Rows.Count == 0)
					{
						MessageBox.Show(this, "No results found using selected criteria to apply the project to.", "Cannot Save", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
					break;
				case Use.Map:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			return true;
		}

		#endregion

		#region Form Building Methods

		/// <summary>
		/// Map mode has no filter step, so the filter builder is hidden and the form shrinks to fit
		/// the grid and the button row. The added 22 and 5 pixels leave room around them.
		/// </summary>
		private void SetUseMap()
		{
			this._FilterBuilderControl.Visible = false;
			this.Width = this._SmartPropertyGrid.Width + 22;
			this.Height = this._SmartPropertyGrid.Height + this.flowLayoutPanel1.Height + 5;
		}

		private void SetUseFilter()
		{
		}

		/// <summary>
		/// Rebuilds every grid row from scratch against the current Project. It runs once in the
		/// constructor and again after each lookup edit, so the drop-down lists pick up new or
		/// renamed entries.
		/// </summary>
		private void PopulateSmartPropertyGrid()
		{
			this._SmartPropertyGrid.Clear();
			this._PropDictionary.Clear();
			this._SmartPropertyGrid.CommentsVisibility = true;
			this._SmartPropertyGrid.ExpandAllProperties(true);
			this._SmartPropertyGrid.CommentsHeight = 50;

			string propertyInternalID;
			String propertyDisplayName;

			// The root category takes its title from a DisplayNameAttribute on the Project class,
			// falling back to the class name when there is none.
			DisplayNameAttribute displayNameAttribute = Attribute.GetCustomAttributes(typeof(Project)).OfType<DisplayNameAttribute>().FirstOrDefault();
			propertyDisplayName = displayNameAttribute == null ? typeof(Project).Name : displayNameAttribute.DisplayName;

			VisualHint.SmartPropertyGrid.PropertyEnumerator root = this._SmartPropertyGrid.AppendRootCategory(0, propertyDisplayName);

			// Fills the display name and internal property ID from the member named in the lambda.
			// Each block below follows the same pattern: read the names, register the ID in the
			// dictionary, then append the row.
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.ProjectNumberString);
			// The project number is edited as text with a drop-down of existing lookup names,
			// sorted alphabetically. The "editlist" feel lets the user type a value that is not in
			// the list.
			PropertyEnumerator projectNumber = this._SmartPropertyGrid.AppendProperty(root, (int)Field.ProjectNumber, propertyDisplayName, this.Project, propertyInternalID, null, new PropertyValueDisplayedAsAttribute(false, Lookups.ProjectNumberLookup.Select(lookup => lookup.Name).OrderBy(name => name).ToArray()));
			this._PropDictionary.Add(propertyInternalID, Field.ProjectNumber);
			projectNumber.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editlist");
			// The "Edit" hyperlink that opens the lookup editor is added only for the DataEntry
			// product.
			if(this._LMDataManager.SoftwareProduct == VELVATEC.PavementMark.Shared.Linear.LinearMarkDataManagerBase.SoftwareProductEnum.DataEntry)
			{
				this._SmartPropertyGrid.AppendHyperLinkProperty(projectNumber, (int)Field.AddToProjectNumber, "Edit", "Edit project number data");
			}
			
				SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.ContractorString);
				PropertyEnumerator contractor = this._SmartPropertyGrid.AppendProperty(root, (int)Field.Contractor, propertyDisplayName, this.Project, propertyInternalID, null, new PropertyValueDisplayedAsAttribute(false, Lookups.ContractorLookup.Select(lookup => lookup.Name).OrderBy(name => name).ToArray()));
				this._PropDictionary.Add(propertyInternalID, Field.Contractor);
				contractor.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editlist");
			if(this._LMDataManager.SoftwareProduct == VELVATEC.PavementMark.Shared.Linear.LinearMarkDataManagerBase.SoftwareProductEnum.DataEntry)
			{
				this._SmartPropertyGrid.AppendHyperLinkProperty(contractor, (int)Field.AddToContractor, "Edit", "Edit new value to lookup table");
			}
			// Status field
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.Status);
			this._PropDictionary.Add(propertyInternalID, Field.Status);
			this._SmartPropertyGrid.AppendProperty(root, (int)Field.Status, propertyDisplayName, this.Project, propertyInternalID, "Project Status", new PropertyValueDisplayedAsAttribute(false, SharedLookups.StatusLookup.ToArray()));


			// Project Priority
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.Priority);
			this._PropDictionary.Add(propertyInternalID, Field.Priority);
			this._SmartPropertyGrid.AppendProperty(root, (int)Field.Priority, propertyDisplayName, this.Project, propertyInternalID, "Project Priority", new PropertyValueDisplayedAsAttribute(false, SharedLookups.PriorityLookup.ToArray()));

			// Project Start Date
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.EnteredDate);
			this._PropDictionary.Add(propertyInternalID, Field.EnteredDate);
			PropertyEnumerator enteredDate = this._SmartPropertyGrid.AppendProperty(root, (int)Field.EnteredDate, propertyDisplayName, this.Project, propertyInternalID, "Project start/entered date");
			// The three date rows share a MM/dd/yyyy display and a validator limited to small
			// dates, matching the range ValidateProject checks again on save.
			enteredDate.Property.Look = new PropertyDateTimeLook("MM/dd/yyyy");
			enteredDate.Property.Value.Validator = new PropertyValidatorSmallDateOnly();

			// Project Material Type
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.MaterialString);
			PropertyEnumerator material = this._SmartPropertyGrid.AppendProperty(root, (int)Field.Material, propertyDisplayName, this.Project, propertyInternalID, null, new PropertyValueDisplayedAsAttribute(false, Lookups.MaterialLookup.Select(lookup => lookup.Name).OrderBy(name => name).ToArray()));
			this._PropDictionary.Add(propertyInternalID, Field.Material);
			material.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editlist");
			if(this._LMDataManager.SoftwareProduct == VELVATEC.PavementMark.Shared.Linear.LinearMarkDataManagerBase.SoftwareProductEnum.DataEntry)
			{
				this._SmartPropertyGrid.AppendHyperLinkProperty(material, (int)Field.AddToMaterial, "Edit", "Edit material data");
			}

			// Estimated Completion Date
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.EstimatedCompletionDate);
			this._PropDictionary.Add(propertyInternalID, Field.EstimatedCompletionDate);
			PropertyEnumerator enteredCompletionDate = this._SmartPropertyGrid.AppendProperty(root, (int)Field.EstimatedCompletionDate, propertyDisplayName, this.Project, propertyInternalID, "Expected completion date of project");
			enteredCompletionDate.Property.Look = new PropertyDateTimeLook("MM/dd/yyyy");
			enteredCompletionDate.Property.Value.Validator = new PropertyValidatorSmallDateOnly();

			// Estimated Cost
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.EstimatedCost);
			this._PropDictionary.Add(propertyInternalID, Field.EstimatedCost);
			this._SmartPropertyGrid.AppendProperty(root, (int)Field.EstimatedCost, propertyDisplayName, this.Project, propertyInternalID, "Estimate of total project cost");

			// Estimated Material
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.EstimatedMaterial);
			this._PropDictionary.Add(propertyInternalID, Field.EstimatedMaterial);
			PropertyEnumerator estimatedMaterial = this._SmartPropertyGrid.AppendProperty(root, (int)Field.EstimatedMaterial, propertyDisplayName, this.Project, propertyInternalID, "Expected distance the material will cover");

			// Material Units
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.LengthMaterialUnit);
			this._PropDictionary.Add(propertyInternalID, Field.MaterialUnits);
			// The length unit is not its own row. It is attached as a second "unit" value on the
			// estimated-material row, so one row shows the amount and its unit together. Its ID is
			// still registered so requirement lookups can map it.
			estimatedMaterial.Property.AddValue("unit", this.Project, propertyInternalID);
			estimatedMaterial.Property.Look = new PropertyUnitLook();
			estimatedMaterial.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editunit");

			//**EstimateMaterial Volume
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.EstimatedVolumeMaterial);
			this._PropDictionary.Add(propertyInternalID, Field.EstimatedVolumeMaterial);
			PropertyEnumerator estimatedVolumeMaterial = this._SmartPropertyGrid.AppendProperty(root, (int)Field.EstimatedVolumeMaterial, propertyDisplayName, this.Project, propertyInternalID, "Estimate volume of material needed for this project");

			//**EstimateMaterial Volume Unit
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.VolumeUnit);
			this._PropDictionary.Add(propertyInternalID, Field.VolumeMaterialUnit);
			// The volume unit is attached to the estimated-volume row in the same way as the
			// length unit.
			estimatedVolumeMaterial.Property.AddValue("unit", this.Project, propertyInternalID);
			estimatedVolumeMaterial.Property.Look = new PropertyUnitLook();
			estimatedVolumeMaterial.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editunit");

			// Completion Date
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.CompletionDate);
			this._PropDictionary.Add(propertyInternalID, Field.CompletionDate);
			PropertyEnumerator completionDate = this._SmartPropertyGrid.AppendProperty(root, (int)Field.CompletionDate, propertyDisplayName, this.Project, propertyInternalID, "Completion date of project");
			completionDate.Property.Look = new PropertyDateTimeLook("MM/dd/yyyy");
			completionDate.Property.Value.Validator = new PropertyValidatorSmallDateOnly();

			// Project Reason
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.ProjectReason);
			this._PropDictionary.Add(propertyInternalID, Field.ProjectReason);
			this._SmartPropertyGrid.AppendProperty(root, (int)Field.ProjectReason, propertyDisplayName, this.Project, propertyInternalID, "Why project is being done");

			// Project Short Description
			SharedUtils.SmartPropertyGridInformation(out propertyDisplayName, out propertyInternalID, () => this.Project.ShortDesc);
			this._PropDictionary.Add(propertyInternalID, Field.ShortDesc);
			this._SmartPropertyGrid.AppendProperty(root, (int)Field.ShortDesc, propertyDisplayName, this.Project, propertyInternalID, "Project details");
		}

		#endregion

		#region Event Handler Methods

		private void _CancelButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
			catch(Exception ex)
			{
				ex.DisplayException();
			}
		}

		/// <summary>
		/// The order matters. Sync turns the typed text into lookup objects before validation. The
		/// filter is applied before ValidateSelection reads its records. Validation must pass
		/// before anything is written to the database.
		/// </summary>
		private void _SaveButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Get values for hidden string fields:
				this.Project.SyncContractor();
				// Without these syncs, the Project's lookup properties would not reflect what the
				// user typed or picked in the edit lists.
				this.Project.SyncProjectNumber();
				this.Project.SyncMaterial();

				// Apply the current filter
				this._FilterBuilder.ApplyFilter(System.Threading.SynchronizationContext.Current, this._MapLayer.FilterID);

				// Checks requirements and date format
				bool isProjectValid = this.ValidateProject();

				// Checks selection for empty selections
				bool isSelectionValid = this.ValidateSelection();

				// Both validations run before this test, so the user can see the project message
				// and then the selection message in one click.
				if(!isProjectValid || !isSelectionValid)
				{
					return;
				}

				// All seems validated - let's go!
				Project copyToSaveNew = this.Project;
				// Create saves the project and returns the stored instance. copyToSaveNew is
				// passed by ref, and its ID is what the stored procedure receives below.
				this.Project = Project.Create(ref copyToSaveNew);

				// One connection is created for both the temp table and the stored procedure. Both
				// calls must share the same open connection for the procedure to see the filter
				// results.
				var connection = (SqlConnection)((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).CreateConnection();

				// Now the project has been saved, and we can apply it to selected rows.
				// As per old code, based on which part of the application the user launched
				// this form from, we decide what rows to use to assign projects to:
				switch(this._CreationType)
				{
					case Use.Filter:

						// Apply to each frame within the current filter
						try
						{

							connection.Open();

							// Create temp table with filter results
							this._FilterBuilder.CreateFilterTempTable(connection);

							bool usingMap = false;

							// Assigns the new project to the filtered rows in the temp table.
							// UsingMap is false, and the layer ID and session ID identify the
							// filter result set.
							Procs.ExecuteNonQuery(connection, "LMARK_CreateProject", "@ProjectID", copyToSaveNew.ID,
														  "@UsingMap", usingMap, "@LayerID", (int)RoadsoftLayerType.LinearPavementMarking,
														  "@SessionID", CoreUtils.GlobalUserInfo.SessionID);

							this.DialogResult = DialogResult.OK;

							// Reloads the projects for the current segment to find the one just
							// added. If the counts differ, the first retrieved project whose ID is
							// not already in the data manager's list is taken. For example, 3
							// known and 4 retrieved means the single unmatched ID is passed on.
							SortableBindingList<Project> projectsRetrieved = VELVATEC.Roadsoft.PavementMark.OM.Linear.DAL.OMDAL.Project.Retrieve(this._LMDataManager.CurrentSegment);
							Project projectToBeAdded = null;
							if(projectsRetrieved.Count != this._LMDataManager.Projects.Count)
							{
								// get the one that was added and just pass it to the data manager.
								projectToBeAdded =
									projectsRetrieved.First(pr => !this._LMDataManager.Projects.Any(p => p.ID == pr.ID));
							}
							if(projectToBeAdded != null)
							{
								this._LMDataManager.AddCreatedProjectForCheckedSegments(projectToBeAdded);
							}

							this.Close();
						}
						catch(Exception ex)
						{
							// Errors in this block are displayed here and do not reach the outer
							// handler. The connection is still closed by the finally block.
							ex.DisplayException();
						}
						finally
						{
							connection.Close();
						}
						break;
					case Use.Map:

						// Apply project to only frames within the selection
						bool usingMapSelection = true;
						// In map mode the Project itself attaches the map-selected segments of the
						// active layer for this session. No temp table is built.
						this.Project.AddSelectedSegmentsToProject(usingMapSelection, this._ViewManager.CurrentView.ActiveLayer.RSLayerType, CoreUtils.GlobalUserInfo.SessionID);

						this._LMDataManager.AddCreatedProjectForCheckedSegments(this.Project);
						this.DialogResult = DialogResult.OK;
						this.Close();
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}

			}
			catch(Exception ex)
			{
				ex.DisplayException();
				// If an error occurs and we have actually already inserted the project,
				// make sure we manually remove it.
				if(this.Project.ID != Project.DefaultID)
				{
					this.Project.Delete();
				}}
		}

		/// <summary>
		/// Handles the "Edit" hyperlinks for material, project number and contractor, and the three
		/// cases follow one pattern. First the typed text is synced into the lookup object. A
		/// built-in value opens the editor on the lookup's default, so a new entry is created, and
		/// the Project changes only if the editor returns something other than that default. A
		/// user-defined value opens the editor on the current entry and always takes its result.
		/// </summary>
		private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			try
			{
				ILookupManager lookups = Lookups.Instance();

				switch((Field)e.PropertyEnum.Property.Id)
				{
					case Field.AddToMaterial:
						this.Project.SyncMaterial();
						// If user see list of Material, display name in dialog so user can know which one to change
						if(!this.Project.Material.UserDefined)
						{
							MaterialLookupValue newMaterial = EnhancedLookupValueEditForm.ShowDialog<MaterialLookupValue>(Lookups.MaterialLookup.Default(), Lookups.MaterialLookup, lookups, "Material");
							// This is a reference comparison with the default instance. Returning
							// the default unchanged means the dialog produced no new value, so the
							// Project keeps its current material.
							if(newMaterial != Lookups.MaterialLookup.Default())
							{
								this.Project.Material = newMaterial;
								Lookups.MaterialLookup.Refresh();
							}
						}
						else
						{
							MaterialLookupValue newMaterial = EnhancedLookupValueEditForm.ShowDialog<MaterialLookupValue>(this.Project.Material, Lookups.MaterialLookup, lookups, "Material");
							this.Project.Material = newMaterial;
							Lookups.MaterialLookup.Refresh();
						}
						break;
					case Field.AddToProjectNumber:
						this.Project.SyncProjectNumber();
						if(!this.Project.ProjectNumber.UserDefined)
						{
							ProjectNumberLookupValue newProjectNumber = EnhancedLookupValueEditForm.ShowDialog<ProjectNumberLookupValue>(Lookups.ProjectNumberLookup.Default(), Lookups.ProjectNumberLookup, lookups, "Project Number");
							if(newProjectNumber != Lookups.ProjectNumberLookup.Default())
							{
								this.Project.ProjectNumber = newProjectNumber;
								Lookups.ProjectNumberLookup.Refresh();
							}
						}
						else
						{
							ProjectNumberLookupValue newProjectNumber = EnhancedLookupValueEditForm.ShowDialog<ProjectNumberLookupValue>(this.Project.ProjectNumber, Lookups.ProjectNumberLookup, lookups, "Project Number");
							this.Project.ProjectNumber = newProjectNumber;
							Lookups.ProjectNumberLookup.Refresh();
						}
						break;
					case Field.AddToContractor:
						this.Project.SyncContractor();
						if(!this.Project.Contractor.UserDefined)
						{
							ContractorLookupValue newContractor = EnhancedLookupValueEditForm.ShowDialog<ContractorLookupValue>(Lookups.ContractorLookup.Default(), Lookups.ContractorLookup, lookups, "Project Contractor");
							if(newContractor != Lookups.ContractorLookup.Default())
							{
								this.Project.Contractor = newContractor;
								Lookups.ContractorLookup.Refresh();
							}
						}
						else
						{
							ContractorLookupValue newContractor = EnhancedLookupValueEditForm.ShowDialog<ContractorLookupValue>(this.Project.Contractor, Lookups.ContractorLookup, lookups, "Project Contractor");
							this.Project.Contractor = newContractor;
							Lookups.ContractorLookup.Refresh();
						}

						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				// The grid is rebuilt so the edited lookup names appear in the drop-down lists and
				// the row shows the Project's new value.
				this.PopulateSmartPropertyGrid();
			}
			catch(Exception ex)
			{
				ex.DisplayException();
			}
		}
		#endregion

		#region Designer

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private VELVATEC.Roadsoft.Core.Filter.FilterBuilderControl _FilterBuilderControl;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _SaveButton;

		/// <summary>
		/// Only the designer's component container is disposed here, and base cleanup runs
		/// afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the filter builder spans both rows of the first column, while the grid
		/// and the right-to-left button panel sit in the second column. SetUseMap sizes the form
		/// from the grid's and panel's sizes set here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateProjectForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._FilterBuilderControl = new VELVATEC.Roadsoft.Core.Filter.FilterBuilderControl();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._SaveButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this._SmartPropertyGrid).BeginInit();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._FilterBuilderControl, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(958, 677);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(628, 3);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.Color.White;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(330, 632);
			this._SmartPropertyGrid.TabIndex = 10;
			this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyInChildControls;
			this._SmartPropertyGrid.Text = "_SmartPropertyGrid";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
			// 
			// _FilterBuilderControl
			// 
			this._FilterBuilderControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._FilterBuilderControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FilterBuilderControl.Location = new System.Drawing.Point(3, 3);
			this._FilterBuilderControl.Name = "_FilterBuilderControl";
			this.tableLayoutPanel1.SetRowSpan(this._FilterBuilderControl, 2);
			this._FilterBuilderControl.Size = new System.Drawing.Size(619, 671);
			this._FilterBuilderControl.TabIndex = 1;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this._CancelButton);
			this.flowLayoutPanel1.Controls.Add(this._SaveButton);
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(628, 641);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(330, 33);
			this.flowLayoutPanel1.TabIndex = 11;
			// 
			// _CancelButton
			// 
			this._CancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._CancelButton.Location = new System.Drawing.Point(252, 3);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = new System.Drawing.Size(75, 30);
			this._CancelButton.TabIndex = 0;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
			// 
			// _SaveButton
			// 
			this._SaveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._SaveButton.Location = new System.Drawing.Point(171, 3);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Size = new System.Drawing.Size(75, 30);
			this._SaveButton.TabIndex = 1;
			this._SaveButton.Text = "Save";
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
			// 
			// CreateProjectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(958, 677);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CreateProjectForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create Project";
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this._SmartPropertyGrid).EndInit();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
