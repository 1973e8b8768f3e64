/*
 * A docked panel shows the current sidewalk's obstructions as Yes/No checkbox rows, each bound to
 * that obstruction's IsIncluded. The grid is first built when the form is shown and is rebuilt
 * whenever the module manager's current sidewalk changes; disposal removes that subscription.
 * Populate checks module permission and selection first, and only Full permission leaves the grid
 * editable. A hyperlink row saves the sidewalk, opens the obstruction lookup editor, reloads the
 * list and rebuilds the grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using static VELVATEC.Roadsoft.Core.CoreUtils;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.Sidewalk {
	/// <summary>
	/// This form is used to hold information on all the obstructions present on a sidewalk
	/// </summary>
	public class ObstructionForm : BindingDockContent {
		private PropertyGrid _SmartPropertyGrid;

		private SidewalkModuleManager ModuleManager { get; }

		/// <summary>
		/// Default constructor that does the work needed to initiate the page
		/// </summary>
		/// <param name="moduleManager">The <paramref name="moduleManager"/> holding the all the sidewalk information</param>
		public ObstructionForm(SidewalkModuleManager moduleManager)
		{
			ModuleManager = moduleManager;
			InitializeComponent();

			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

			// The subscription starts here, so sidewalk changes before the form is shown trigger
			// no rebuild.
			Shown += (sender, e) => {
						ModuleManager.CurrentSidewalkChanged += ModuleManager_CurrentSidewalkChanged;

						Populate();
			};

			Disposed += (sender, e) => {
				ModuleManager.CurrentSidewalkChanged -= ModuleManager_CurrentSidewalkChanged;
			};
		}

		/// <summary>
		/// Initializes form controls
		/// </summary>
		void InitializeComponent()
		{
			CloseButton = false;
			CloseButtonVisible = false;
			Name = "ObstructionForm";
			ShowIcon = false;
			TabText = "Obstructions";
			Text = "Obstructions";

			_SmartPropertyGrid = new PropertyGrid {
				Dock = DockStyle.Fill
			};

			Controls.Add(_SmartPropertyGrid);

			_SmartPropertyGrid.HyperLinkPropertyClicked += SmartPropertyGrid_HyperLinkPropertyClicked;
		}

		/// <summary>
		/// Populates grid with checkboxes displaying obstruction information
		/// </summary>
		void Populate()
		{
			// EndUpdate in the finally block runs on every path, including the early aborts and
			// exceptions.
			_SmartPropertyGrid?.BeginUpdate();

			try {
				ModulePermissions permission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Sidewalk];
				if (permission == ModulePermissions.NoAccess) {
					// The message is shown as the grid's only root category.
					AbortPopulate("You do not have rights to view this data");
					return;
				}

				if (! ModuleManager.SidewalkDataManager.HasSelection()) {
					AbortPopulate("No Sidewalk Selected");
					return;
				}

				const string categoryText = "Sidewalk Obstructions";
				bool isEditable = permission == ModulePermissions.Full;

				_SmartPropertyGrid?.Clear();

				PropertyEnumerator category = _SmartPropertyGrid.AppendRootCategory(0, categoryText);
				PropertyEnumerator property = _SmartPropertyGrid.AppendHyperLinkProperty(category, 0, "Manage Obstructions...", "Open form to manage obstruction list.");

				foreach (SidewalkObstruction item in ModuleManager.CurrentSidewalk.Obstructions) {
					string str = item.Obstruction.Description;
					// The row is bound to IsIncluded by name, so ticking the box writes straight
					// into the SidewalkObstruction. Each row's ID is the obstruction's ID.
					property = _SmartPropertyGrid.AppendProperty(category, item.Obstruction.ID, str, item, nameof(item.IsIncluded));
					property.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
					property.Property.Look = new PropertyCheckboxLook();
					property.Property.Value.Look = new PropertyCheckboxLook();
					property.Property.Value.ResetDisplayedValues(new[] { "Yes", "No" });
				}

				// The label column is unlocked only long enough to fit it to the new labels.
				_SmartPropertyGrid.ColumnsLock = false;
				_SmartPropertyGrid.AdjustLabelColumn();
				_SmartPropertyGrid.ColumnsLock = true;
				_SmartPropertyGrid.Enabled = isEditable;

				// Needed to remove that obnoxious box around the heading text
				property = category.Children.MoveFirst();
				category.Property.DisplayName = categoryText;
				_SmartPropertyGrid.ShowProperty(property, isEditable);
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex);
			}
			finally {
				_SmartPropertyGrid?.EndUpdate();
			}
		}

		void AbortPopulate(string message)
		{
			_SmartPropertyGrid?.Clear();
			_SmartPropertyGrid?.AppendRootCategory(0, message);
		}

		private void ModuleManager_CurrentSidewalkChanged(object sender, EventArgs e)
		{
			Populate();
		}

		private void SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			try {
				// Saving first keeps checkbox edits, because the obstruction list is then replaced
				// with a fresh load by sidewalk ID that picks up changes from the lookup editor.
				ModuleManager.CurrentSidewalk.Save();
				Lookups.Instance.RequestLookupEditor("ObstructionLookup");
				ModuleManager.CurrentSidewalk.Obstructions = new SidewalkObstructions(ModuleManager.CurrentSidewalk.ID);
				Populate();
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex);
			}
		}
	}
}
