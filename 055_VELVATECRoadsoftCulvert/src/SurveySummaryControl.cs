/*
 * Shows a stream crossing survey's summary answers in a property grid, bound to the survey
 * object's properties by name. PopulateData rebuilds the grid from one survey. Three yes/no
 * questions each carry a multiline comment row beneath them. When a property whose ID is one of
 * the DataFields values changes, the event handler expands or collapses that property's children
 * to match its new value, so comment rows are visible only while the answer is true.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using VisualHint.SmartPropertyGrid;

using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
    partial class SurveySummaryControl : UserControl
    {
        public SurveySummaryControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because that is where the grid instance is
            // created.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
        }

        private void _SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                bool check;
                // Property IDs were set from DataFields or from the survey's ID in PopulateData,
                // so the cast gives a named case only for the negative enum values.
                DataFields enumField = (DataFields)e.PropertyEnum.Property.Id;

                // Child comment rows carry the survey's ID, so their edits fall through here
                // unless that ID equals one of the enum values.
                switch (enumField)
                {
                    case DataFields.IsPriority:
                    case DataFields.FutureVisit:
                    case DataFields.Species:
                        // The cast expects a bool value; any other type throws and is reported
                        // below.
                        check = (bool)e.PropertyEnum.Property.Value.GetValue();
                        _SmartPropertyGrid.ExpandProperty(e.PropertyEnum, check);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user instead of propagating out of the grid's event.
                CommonUtils.DisplayException(ex, ParentForm);
            }
        }

        public void PopulateData(StreamCrossingSurvey survey, VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert culvert)
        {
            // Clearing first lets the control be repopulated for another survey without stacking
            // duplicate rows.
            _SmartPropertyGrid.Clear();
            int i = 0;
            int summaryID = survey.ID;

            // 0 is the root category's ID, distinct from the negative field IDs.
            PropertyEnumerator rootEnum = _SmartPropertyGrid.AppendRootCategory(i, "Summary Information");
            PropertyEnumerator isPriorityEnum = _SmartPropertyGrid.AppendProperty(rootEnum, (int)DataFields.IsPriority, "Is Priority Site?",
                    survey, "IsPrioritySite", "Would you consider this a priority site?");
            // Replaces the displayed text for the boolean's two values with Yes and No.
            isPriorityEnum.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            _SmartPropertyGrid.AppendProperty(isPriorityEnum, summaryID, "Priority Reason", survey, "PriorityReason", "Is fish passage, erosion, or something else the main problem?");
            PropertyEnumerator priorityCommentEnum = _SmartPropertyGrid.AppendProperty(isPriorityEnum, summaryID, "Priority Comments", survey,
                "PriorityComments", "More comments on why you think this is a priority site. Comment about the function and condition of the crossing.", new Attribute[] {
                    new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(UITypeEditor)) });
            // The multiline look and three-row height give the free-text comment room to show
            // several lines.
            priorityCommentEnum.Property.Look = new PropertyMultilineEditLook();
            priorityCommentEnum.Property.HeightMultiplier = 3;
            // Opens the group only if the saved answer is already true, matching what the change
            // handler does after an edit.
            _SmartPropertyGrid.ExpandProperty(isPriorityEnum, survey.IsPrioritySite);

            PropertyEnumerator futureVisitEnum = _SmartPropertyGrid.AppendProperty(rootEnum, (int)DataFields.FutureVisit, "Recommend Future Visit?", survey,
                "FutureVisit", "Would you recommend a future visit to this site?");
            futureVisitEnum.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            PropertyEnumerator futureVisitCommentEnum = _SmartPropertyGrid.AppendProperty(futureVisitEnum, summaryID, "Future Visit Comments", survey,
                "FutureComments", "What kind of follow-up would you recommend? Are there any characteristics that appeared to be significant, but were difficult to measure?",
                new Attribute[] { new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(UITypeEditor)) });
            futureVisitCommentEnum.Property.Look = new PropertyMultilineEditLook();
            futureVisitCommentEnum.Property.HeightMultiplier = 3;
            _SmartPropertyGrid.ExpandProperty(futureVisitEnum, survey.FutureVisit);

            PropertyEnumerator nniSpeciesEnum = _SmartPropertyGrid.AppendProperty(rootEnum, (int)DataFields.FutureVisit, "Non-Native Invasive Species?", survey,
                "NonNativeInvasiveSpecies", "Were there any non-native invasive species observed at the site?");
            nniSpeciesEnum.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            PropertyEnumerator nniSpeciesCommentEnum = _SmartPropertyGrid.AppendProperty(nniSpeciesEnum, summaryID, "Species Observed", survey,
                "SpeciesObserved", "Record the names of any invasive species you observe.", new Attribute[] { new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(UITypeEditor)) });
            nniSpeciesCommentEnum.Property.Look = new PropertyMultilineEditLook();
            nniSpeciesCommentEnum.Property.HeightMultiplier = 3;
            _SmartPropertyGrid.ExpandProperty(nniSpeciesEnum, survey.NonNativeInvasiveSpecies);

            // Resizing the label column runs after all rows exist, so it can take every label into
            // account.
            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.Refresh();
        }

        #region enums
        /// <summary>
        /// Negative values are used as grid property IDs for the yes/no questions, separate from
        /// the root's 0 and the survey ID used on the comment rows.
        /// </summary>
        private enum DataFields
        {
            IsPriority = -1, //read-write
            FutureVisit = -2, //read-write
            Species = -3  //read-write

        }
        #endregion
    }
}
