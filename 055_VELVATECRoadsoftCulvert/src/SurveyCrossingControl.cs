/*
 * Shows a stream crossing survey and its culvert as editable rows in a property grid, each row
 * bound by property name to either the survey or the culvert object. PopulateData clears the grid
 * and rebuilds one "Crossing Information" category. The PropertyChanged handler watches the
 * overtopping row and expands or collapses its comment row to match the chosen value. That row is
 * recognised only by its id, -1, which PopulateData assigns and DataFields.IsOvertopping names.
 */
namespace VELVATEC.Roadsoft.Culvert {
	#region Global Using Directives

	using DALRINOR.Common.DB.PCL;

	using DALRINOR.Common.Extensions.PCL;
	using DALRINOR.Common.Utils;
	using DALRINOR.SmartPropertyGrid;

	using System;
	using System.Windows.Forms;

	using VELVATEC.Roadsoft.Culvert.OM.PCL;

	using VisualHint.SmartPropertyGrid;

	#endregion

	partial class SurveyCrossingControl : UserControl {
		#region Types

		/// <summary>
		/// Every other row gets the survey's ID as its id, so -1 is the value that singles out the
		/// overtopping row in the change handler.
		/// </summary>
		private enum DataFields {
			IsOvertopping = -1,
		}

		#endregion

		#region Constructors

		public SurveyCrossingControl() {
			InitializeComponent();

			// Runs after InitializeComponent because the grid field is only created there.
			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
		}

		#endregion

		/// <summary>
		/// Fires for every edited row, but only the row whose id is -1 triggers any action.
		/// Exceptions are shown against the parent form instead of escaping the grid's event.
		/// </summary>
		private void _SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			try {
				if (e.PropertyEnum.Property.Id == (int)DataFields.IsOvertopping) {
					// Expects a boolean value; any other type throws a cast exception, which the
					// catch below reports.
					var isOvertopping = (bool)e.PropertyEnum.Property.Value.GetValue();
					// True expands and false collapses, so the overtopping comments row is visible
					// only while the answer is Yes.
					_SmartPropertyGrid.ExpandProperty(e.PropertyEnum, isOvertopping);
				}
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, ParentForm);
			}
		}

		/// <summary>
		/// Clearing first means a repeated call replaces the grid's contents instead of adding a
		/// second category.
		/// </summary>
		public void PopulateData(StreamCrossingSurvey survey, VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert culvert) {
			_SmartPropertyGrid.Clear();
			int id = (int)survey.ID;
			var parentId = 0;
			var parent = _SmartPropertyGrid.AppendRootCategory(parentId, "Crossing Information");

			var property = _SmartPropertyGrid.AppendProperty(parent, id, "General Condition", survey, "GeneralCondition", "The condition of the structure.");

			property = _SmartPropertyGrid.AppendProperty(parent, id, "Is Backwatered?", survey, "IsBackwatered", "Is the structure fully backwatered?");
			// Swaps the displayed texts for this boolean row to Yes and No.
			property.Property.Value.ResetDisplayedValues(["Yes", "No"]);

			var propertyBackwaterComments = _SmartPropertyGrid.AppendProperty(parent, id, "Backwater Comments", survey, "BackwaterComments", "Record comments related to Backwater Design.", new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
			propertyBackwaterComments.Property.Look = new PropertyMultilineEditLook();
			propertyBackwaterComments.Property.HeightMultiplier = 3;

			// This id must stay equal to DataFields.IsOvertopping, or the change handler will stop
			// toggling the comments row.
			var childProperty = _SmartPropertyGrid.AppendProperty(parent, -1, "Evidence of Overtopping?", survey, "IsOvertopping", "Is there evidence of frequent overtopping or prior culvert wash-outs?");
			childProperty.Property.Value.ResetDisplayedValues(["Yes", "No"]);

			// Appended under the overtopping row rather than the category, so it is hidden
			// whenever that row collapses.
			var propertyOvertoppingComments = _SmartPropertyGrid.AppendProperty(childProperty, id, "Overtopping Comments", survey, "OvertoppingComments", "Record comments related to evidence of overtopping or wash-outs.", new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
			// The handler only reacts to edits, so the initial expansion has to be set here from
			// the stored value.
			_SmartPropertyGrid.ExpandProperty(childProperty, survey.IsOvertopping);
			propertyOvertoppingComments.Property.Look = new PropertyMultilineEditLook();
			propertyOvertoppingComments.Property.HeightMultiplier = 3;

			// These three rows bind to the culvert, not the survey, and offer their choices from
			// the Lookups lists.
			property = _SmartPropertyGrid.AppendProperty(parent, id, "Structure Shape", culvert, "Shape", "The shape of the structure.", new PropertyValueDisplayedAsAttribute(false, list: [.. Lookups.ShapeLookup]));

			property = _SmartPropertyGrid.AppendProperty(parent, id, "Inlet Structure", culvert, "EntranceStructure", "The inlet (entrance) structure.", new PropertyValueDisplayedAsAttribute(false, list: [.. Lookups.EndStructureLookup]));
			property = _SmartPropertyGrid.AppendProperty(parent, id, "Outlet Structure", culvert, "ExitStructure", "The outlet (exit) structure.", new PropertyValueDisplayedAsAttribute(false, list: [.. Lookups.EndStructureLookup]));
			property = _SmartPropertyGrid.AppendProperty(parent, id, "Outlet Type", survey, "OutletType", "The outlet description of the stream leaving the structure.", new PropertyValueDisplayedAsAttribute(false, list: [.. Lookups.OutletTypeLookup]));

			property = _SmartPropertyGrid.AppendProperty(parent, id, "Substrate In Structure", survey, "SubstrateInStructure", "The natural stream bed material in the structure.");
			property = _SmartPropertyGrid.AppendProperty(parent, id, "Is Substrate Entire Length?", survey, "IsSubstrateEntireLength", "Is there substrate through the structure's entire length?");
			property.Property.Value.ResetDisplayedValues(["Yes", "No"]);

			property = _SmartPropertyGrid.AppendProperty(parent, id, "Structure Interior", survey, "StructureInterior", "The interior characteristic of the structure.");

			property = _SmartPropertyGrid.AppendProperty(parent, id, "Plugged %", survey, "PluggedPercentString", "The plugged percentage to the nearest 20%.");
			// Accepts -1 through 100; nothing here enforces the 20% steps mentioned in the row's
			// comment.
			property.Property.Value.Validator = new PropertyValidatorMinMaxEx((short)-1, (short)100);

			property = _SmartPropertyGrid.AppendProperty(parent, id, "Plugged Location", survey, "PluggedLocation", "The location of the plugged material.");

			property = _SmartPropertyGrid.AppendProperty(parent, id, "Crushed %", survey, "CrushedPercentString", "The crushed percentage to the nearest 20%.");
			property.Property.Value.Validator = new PropertyValidatorMinMaxEx((short)-1, (short)100);

			property = _SmartPropertyGrid.AppendProperty(parent, id, "Crushed Location", survey, "CrushedLocation", "The location of the crushed area.");

			property = _SmartPropertyGrid.AppendProperty(parent, id, "Is Rusted Through?", survey, "IsRustedThrough", "Is the structure rusted through? Surface rust should not be noted.");
			property.Property.Value.ResetDisplayedValues(["Yes", "No"]);

			// Called after every row has been appended so the label column width accounts for all
			// labels.
			_SmartPropertyGrid.AdjustLabelColumn();
			_SmartPropertyGrid.Refresh();
		}
	}
}
