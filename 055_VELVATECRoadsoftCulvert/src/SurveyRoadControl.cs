/*
 * Fills a property grid with the road details of a stream crossing survey, so the user can view
 * and edit them. Each row is tied to a survey object and a property name string. Rows are grouped
 * under a "Road Information" category with three subcategories: Embankment, Left Approach and
 * Right Approach. Measured values are bound to string properties and limited by range validators.
 * PopulateData clears the grid and rebuilds it on every call.
 */
using System;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Culvert
{
	internal partial class SurveyRoadControl : UserControl
	{
		public SurveyRoadControl()
		{
			InitializeComponent();
			// The editable-with-comments style is set once here. PopulateData does not reapply it.
			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
		}

		public void PopulateData(StreamCrossingSurvey survey, OM.PCL.Culvert culvert)
		{
			// Clearing first keeps repeated calls from adding the same rows again.
			_SmartPropertyGrid.Clear();

			// The survey ID is read here, so a null survey fails at this point. The same ID is
			// passed to every row.
			Int32	surveyID	= survey.ID;

			PropertyEnumerator	rootEnumerator	= _SmartPropertyGrid.AppendRootCategory(0, "Road Information");

			// Each row names a survey property as a string. Renaming a property on
			// StreamCrossingSurvey means updating the matching string here.
			_SmartPropertyGrid.AppendProperty(rootEnumerator, surveyID, "Road Surface", survey, "RoadSurface", "The type of road surface.");
			_SmartPropertyGrid.AppendProperty(rootEnumerator, surveyID, "Condition", survey, "RoadCondition", "The condition of the road surface.");
			// Road width is bound to a string property, and its validator limits values to the
			// range -1 to 999.
			_SmartPropertyGrid.AppendProperty(rootEnumerator, surveyID, "Road Width", survey, "RoadWidthString", "The width of road at culvert to the nearest 0.1 feet.")
				.Property.Value.Validator = new PropertyValidatorMinMaxEx(-1m, 999m);
			_SmartPropertyGrid.AppendProperty(rootEnumerator, surveyID, "Location of Low Point", survey, "LocationOfLowPoint", "Record whether the lowest point on the road surface that is in the vicinity of the crossing is where the stream passes under it or offset some distance from the stream.");
			_SmartPropertyGrid.AppendProperty(rootEnumerator, surveyID, "Runoff Path", survey, "RunOffPath", "Does the grading of the road near the crossing indicate that runoff from the road runs along the road, into the ditch, or other area.");

			// This variable is reused for each subcategory, and every subcategory hangs directly
			// under the root category.
			PropertyEnumerator	subEnumerator	= _SmartPropertyGrid.AppendSubCategory(rootEnumerator, 0, "Embankment");

			// Both fill depths use the same -1 to 999 range as road width.
			_SmartPropertyGrid.AppendProperty(subEnumerator, surveyID, "Upstream Fill Depth (ft.)", survey, "FillDepthUpStreamString", "The Depth of fill above the upstream part of the crossing to the nearest 0.1 foot.")
				.Property.Value.Validator = new PropertyValidatorMinMaxEx(-1m, 999m);
			_SmartPropertyGrid.AppendProperty(subEnumerator, surveyID, "Upstream Slope", survey, "SlopeUpStream", "Estimate the slope of the upstream embankment. A slope ratio of 1:2 means 1 foot of vertical drop for every 2 feet of horizontal distance.");
			_SmartPropertyGrid.AppendProperty(subEnumerator, surveyID, "Downstream Fill Depth (ft.)", survey, "FillDepthDownStreamString", "The Depth of fill above the downstream part of the crossing to the nearest 0.1 foot.")
				.Property.Value.Validator = new PropertyValidatorMinMaxEx(-1m, 999m);
			_SmartPropertyGrid.AppendProperty(subEnumerator, surveyID, "Downstream Slope", survey, "SlopeDownStream", "Estimate the slope of the downstream embankment. A slope ratio of 1:2 means 1 foot of vertical drop for every 2 feet of horizontal distance.");

			// Reassigning the variable moves the following rows into the Left Approach category.
			subEnumerator	= _SmartPropertyGrid.AppendSubCategory(rootEnumerator, 0, "Left Approach");

			// Approach lengths allow up to 9999, a wider range than the depth and width fields.
			_SmartPropertyGrid.AppendProperty(subEnumerator, surveyID, "Length (ft.)", survey, "ApproachLengthLeftString", "Distance from the structure to the top of the slope leading down towards the structure to the nearest foot.")
				.Property.Value.Validator = new PropertyValidatorMinMaxEx(-1m, 9999m);
			_SmartPropertyGrid.AppendProperty(subEnumerator, surveyID, "Slope", survey, "ApproachSlopeLeft", "Measure using hand level and rod. Slope = (Measure A - Measure B)/horizontal distance");
			_SmartPropertyGrid.AppendProperty(subEnumerator, surveyID, "Ditch Vegetation", survey, "VegetationDitchLeft", "None - ditch has been recently graded and is bare; Partial - ditch has some vegetation and some bare, eroding places; Heavy - ditch is fully vegetated.");
			
			subEnumerator	= _SmartPropertyGrid.AppendSubCategory(rootEnumerator, 0, "Right Approach");

			_SmartPropertyGrid.AppendProperty(subEnumerator, surveyID, "Length (ft.)", survey, "ApproachLengthRightString", "Distance from the structure to the top of the slope leading down towards the structure to the nearest foot.")
				.Property.Value.Validator = new PropertyValidatorMinMaxEx(-1m, 9999m);
			_SmartPropertyGrid.AppendProperty(subEnumerator, surveyID, "Slope", survey, "ApproachSlopeRight", "Measure using hand level and rod. Slope = (Measure A - Measure B)/horizontal distance");
			_SmartPropertyGrid.AppendProperty(subEnumerator, surveyID, "Ditch Vegetation", survey, "VegetationDitchRight", "None - ditch has been recently graded and is bare; Partial - ditch has some vegetation and some bare, eroding places; Heavy - ditch is fully vegetated.");

			// The label column is adjusted only after all rows exist, so every label is measured.
			// Refresh then redraws the finished grid.
			_SmartPropertyGrid.AdjustLabelColumn();

			_SmartPropertyGrid.Refresh();
		}
	}
}
