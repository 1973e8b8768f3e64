/*
 * Shows a stream crossing survey's fish passage questions in a property grid and lets the user
 * edit the answers. PopulateData stores the survey and culvert, clears the grid and rebuilds it.
 * Each question is a Yes/No parent row with measurement rows beneath it, and every parent row
 * carries the shared id -1. When a parent row changes, _SmartPropertyGrid_PropertyChanged
 * recognizes that id and opens or closes the child rows to match the answer. Clicking a hyperlink
 * row tagged "Delete" removes a span from the database, reloads the survey's spans and calls
 * PopulateData again with the stored survey and culvert, so PopulateData must have run before any
 * delete.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using static VELVATEC.Roadsoft.Culvert.OM.PCL.DAL;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Culvert
{
    internal partial class SurveyPassabilityControl : UserControl
        {
        #region Private Fields

        /// <summary>
        /// Set by PopulateData. The delete handler reads its ID to scope the DELETE statement and
        /// passes it back to PopulateData to rebuild the grid.
        /// </summary>
        private StreamCrossingSurvey _Survey;
        /// <summary>
        /// Only stored here so the delete handler can hand the same culvert back to PopulateData
        /// when it rebuilds the grid.
        /// </summary>
        private VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert _Culvert;

        #endregion

        #region Enumerations

        /// <summary>
        /// Holds the property id given to every Yes/No parent row. A single case in the change
        /// handler can then find all of them, while child rows carry survey.ID or span.ID instead.
        /// </summary>
        private enum DataFields
            {
            /// <summary>
            /// Every toggling parent row is appended with this value as its id, and the change
            /// handler matches rows by it.
            /// </summary>
            boolChange = -1
            }

        #endregion

        #region Constructors

        /// <summary>
        /// The designer builds and docks the grid first, so the grid exists before the style call
        /// below runs against it.
        /// </summary>
        public SurveyPassabilityControl()
            {
            InitializeComponent();

            // Set up PropertyGrid color style
            _SmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Reacts to clicks on hyperlink rows, dispatching on the row's Tag text. Tags other than
        /// "Delete" fall through and do nothing.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
            {
            switch (e.PropertyEnum.Property.Tag.ToString())
                {
                case "Delete":
                    // Answering No leaves the database and the grid unchanged.
                    if (MessageBox.Show("Delete Span?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                        // Delete the span
                        int spanID = e.PropertyEnum.Property.Id;
                        // The row's property Id holds the span's database ID. Matching SurveyID as
                        // well limits the delete to spans of the survey currently shown, so an ID
                        // from another survey removes nothing.
                        DALUtils.Inline.ExecuteNonQuery(OMDAL.ConnectionProvider, "DELETE FROM CULV_StreamCrossingSpan WHERE ID=@ID AND SurveyID=@SurveyID",
                            "@ID", spanID,
                            "@SurveyID", _Survey.ID);

                        // The span list must be reloaded before the rebuild. Otherwise
                        // PopulateData would still loop over the deleted span and could show it in
                        // the Main Span section.
                        _Survey.PopulateSpanList();
                        // Rebuilds the whole grid from the stored survey and culvert, which
                        // discards the row that was clicked.
                        PopulateData(_Survey, _Culvert);
                        }

                    break;
                }
            }

        /// <summary>
        /// Keeps each Yes/No row's child rows in step with its answer. Any exception is shown to
        /// the user instead of escaping the grid's event.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
            {
            // Catch any exceptions that occur here
            try
                {
                // Only parent rows carry the boolChange id. Edits to any other row match no case
                // and are ignored here.
                switch (e.PropertyEnum.Property.Id)
                    {
                    case (int)DataFields.boolChange:
                        // The parent rows are bool-typed, so the cast holds. Choosing "Yes" gives
                        // true and opens the child rows, and "No" gives false and closes them.
                        bool propertyValue = (bool)e.PropertyEnum.Property.Value.GetValue();
                        _SmartPropertyGrid.ExpandProperty(e.PropertyEnum, propertyValue);
                        break;
                    }
                }
            catch (Exception ex)
                {
                // Shows the error against the parent form, and the handler then returns normally.
                ex.DisplayException(this.ParentForm);
                }
            }

        #endregion
        #region Public Methods
        /// <summary>
        /// Rebuilds the grid from scratch on every call and can be called again at any time, as the
        /// delete handler does. Rows bound to survey or span properties edit those objects
        /// directly. Rows appended as managed properties hold only a value computed here.
        /// </summary>
        public void PopulateData(StreamCrossingSurvey survey, VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert culvert)
            {
            _Survey = survey;
            _Culvert = culvert;

            // Clear any existing property objects.
            _SmartPropertyGrid.Clear();

            // Add root nodes.
            PropertyEnumerator rootCategoryHandle;
            PropertyEnumerator propertyHandle;

            // Every question row below is appended under this category until it is replaced by the
            // "Passability Ratings" category near the end.
            rootCategoryHandle = _SmartPropertyGrid.AppendRootCategory(0, "Fish Passage Determination");

            // Outlet
            propertyHandle = _SmartPropertyGrid.AppendProperty(rootCategoryHandle, (int)DataFields.boolChange, "Is the outlet Perched?", survey, "IsPerched", "Is the outlet elevated above the downstream water surface?");
            // Shows the bool as the words Yes/No instead of True/False. The same call follows each
            // parent row below.
            propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Bound to the survey's string form of the value. The validator accepts -1 to 999, so
            // -1 passes as well as 0.
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Perch Height (ft.)",
                survey, "PerchHeightString",
                "The vertical distance from the downstream water surface to the bottom of the stream crossing structure to the nearest 0.1 foot. Enter 0 if not perched.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
            // Starts the row closed whatever its current answer is. Its children open only after
            // the user changes the Yes/No value. The same pattern ends each question below.
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);

            propertyHandle = _SmartPropertyGrid.AppendProperty(rootCategoryHandle, (int)DataFields.boolChange, "Is an Upstream Pond Present?", survey, "IsUpstreamPondPresent", "Is the stream channel noticeably wider directly above the crossing than in other sections of the stream?");
            propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Upstream Pond Length",
                survey, "UpstreamPondLengthString",
                "Measure to the nearest 0.1 foot. Estimate if unable to measure.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Upstream Pond Width",
                survey, "UpstreamPondWidthString",
                "Measure to the nearest 0.1 foot. Estimate if unable to measure.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);

            propertyHandle = _SmartPropertyGrid.AppendProperty(rootCategoryHandle, (int)DataFields.boolChange, "Is a Scour Pool Present?", survey, "IsScourPoolPresent", "Is the stream channel noticeably wider and deeper directly below the crossing than in other sections of the stream?");
            propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Scour Pool Length",
                survey, "ScourPoolLengthString",
                "Measure to the nearest 0.1 foot. Estimate if unable to measure.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Scour Pool Width",
                survey, "ScourPoolWidthString",
                "Measure to the nearest 0.1 foot. Estimate if unable to measure.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Scour Pool Depth",
                survey, "ScourPoolDepthString",
                "Measure to the nearest 0.1 foot. Estimate if unable to measure.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);

            // Backwater
            propertyHandle = _SmartPropertyGrid.AppendProperty(rootCategoryHandle, (int)DataFields.boolChange, "Is Structure fully Backwatered?", survey, "IsBackwatered", "Is the structure fully backwatered?");
            // The comments row is a child of this question, so it is hidden until the question row
            // is opened.
            propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Display Backwater Comments whether Yes or No.
            PropertyEnumerator propertyHandleMulti = _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Backwater Comments",
                survey, "BackwaterComments",
                "Record comments related to Backwater Design.", new EditorAttribute(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            // A multiline look together with a height multiplier of 3 gives the comment a
            // three-line edit box. The other two comment rows are set up the same way.
            propertyHandleMulti.Property.Look = new PropertyMultilineEditLook();
            propertyHandleMulti.Property.HeightMultiplier = 3;
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);

            // Overtopping
            propertyHandle = _SmartPropertyGrid.AppendProperty(rootCategoryHandle, (int)DataFields.boolChange, "Is there evidence of Overtopping?", survey, "IsOvertopping", "Is there evidence of frequent overtopping or prior culvert wash-outs?");
            propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Display Overtopping Comments whether Yes or No.
            propertyHandleMulti = _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Overtopping Comments",
                survey, "OvertoppingComments",
                "Record comments related to evidence of overtopping or wash-outs.", new EditorAttribute(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            propertyHandleMulti.Property.Look = new PropertyMultilineEditLook();
            propertyHandleMulti.Property.HeightMultiplier = 3;
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);

            // Structure Design
            propertyHandle = _SmartPropertyGrid.AppendProperty(rootCategoryHandle, (int)DataFields.boolChange, "Is Substrate Entire Length?", survey, "IsSubstrateEntireLength", "Is there substrate through the structure's entire length?");
            propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Structure Interior",
                survey, "StructureInterior",
                "The interior characteristic of the structure.");
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);

            // Structure substrate matches streambed.
            // This is necessary because Riffle and Structure substrate were not in the original design.
            bool structureMatchesRiffle = (survey.SubstrateInStructure == survey.RiffleSubstrate);
            // A managed property holds its own value rather than binding to the survey. Toggling
            // it only opens or closes the rows below and changes nothing on the survey.
            propertyHandle = _SmartPropertyGrid.AppendManagedProperty(rootCategoryHandle, (int)DataFields.boolChange,
                "Does Structure Substrate match Stream?", typeof(bool), structureMatchesRiffle,
                "Does the structure substrate match the riffle substrate?");
            propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Substrate In Structure",
                survey, "SubstrateInStructure",
                "The natural stream bed material in the structure.");
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Riffle Dominate Substrate",
                survey, "RiffleSubstrate",
                "The value that best describes the material on the bed of the reference riffle.");
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);

            // Structure water depth below 10% of riffle alert
            decimal depthRatio = default(decimal);

            // Guards against dividing by zero. If the riffle depth is 0 or negative, the ratio
            // stays 0 and the answer below becomes Yes.
            if (survey.RiffleWaterDepth > 0)
                {
                depthRatio = survey.StructureWaterDepthOutlet / survey.RiffleWaterDepth;
                }

            // Worked example: an outlet depth of 0.05 over a riffle depth of 1.0 gives 0.05, which
            // is under 0.1, so the answer is Yes. An outlet depth of 0.3 gives 0.3, so the answer
            // is No.
            bool structureDepthBelowOnePercent = (depthRatio < (decimal)0.1);
            propertyHandle = _SmartPropertyGrid.AppendManagedProperty(rootCategoryHandle, (int)DataFields.boolChange,
                "Is Structure Water Depth/Stream Depth < 0.1?", typeof(bool), structureDepthBelowOnePercent,
                "Is the ratio of the structure water depth to the stream water depth less than 0.1?");
            propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Structure Water Depth (ft.)",
                survey, "StructureWaterDepthOutletString",
                "The water depth at the outlet to the nearest 0.1 foot.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Riffle Water Depth (ft.)",
                survey, "RiffleWaterDepthString",
                "Measure the water depth from the streambed to the water surface to the nearest 0.1 foot.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);

            // Water velocity
            bool structureWaterVelocity = survey.StructureWaterVelocityOutlet > survey.RiffleWaterVelocity;
            // The earlier comparison is strict, so equal velocities give No. Only a faster
            // structure velocity gives Yes.
            propertyHandle = _SmartPropertyGrid.AppendManagedProperty(rootCategoryHandle, (int)DataFields.boolChange,
                "Is Structure Water Velocity vs. Stream?", typeof(bool), structureWaterVelocity,
                "Is the structure water velocity faster than the stream water velocity?");
            propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Structure Water Velocity (ft/sec)",
                survey, "StructureWaterVelocityOutletString",
                "The water velocity at the outlet of the structure. Current meter required, otherwise enter velocity by dividing the length of structure by the time it took an object to float through structure.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Riffle Water Velocity (ft/sec)",
                survey, "RiffleWaterVelocityString",
                "Measure the water velocity at the deepest point of the riffle. ")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);

            // Create a Main Span section similar to the Main Span section in the Culvert Form made up of Span 1
            foreach (StreamCrossingSpan span in survey.SpanList)    //value of only Span 1 is used
                {
                // Only spans numbered 1 build this section. With no such span, the section and its
                // Riffle Bankfull Width row are left out. Each span numbered 1 adds its own copy.
                if (span.SpanNumber == 1)
                    {
                    // Structure width/Stream bankfull width
                    decimal widthRatio = default(decimal);

                    // Same zero guard as the depth ratio. A bankfull width of 0 leaves the ratio
                    // at 0, which gives Yes. For example, a width of 6 over a bankfull width of 15
                    // gives 0.4, which is under 0.5, so the answer is Yes.
                    if (survey.RiffleBankFullWidth > 0)
                        {
                        widthRatio = span.Width / survey.RiffleBankFullWidth;
                        }

                    bool structureWidthBelowHalf = (widthRatio < (decimal)0.5);
                    propertyHandle = _SmartPropertyGrid.AppendManagedProperty(rootCategoryHandle, (int)DataFields.boolChange,
                        "Is Structure Width/Stream Width < 0.5?", typeof(bool), structureWidthBelowHalf,
                        "Is the ratio of the structure width to stream bankfull width less than 0.5?");
                    propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
                    // These rows use the span's ID and bind to the span object. Edits go to the
                    // span, not the survey.
                    _SmartPropertyGrid.AppendProperty(
                    propertyHandle, span.ID, "Main Span Length (ft.)",
                    span, "LengthString",
                    "Measure the structure length to the nearest 0.1 foot.")
                        .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
                    _SmartPropertyGrid.AppendProperty(
                    propertyHandle, span.ID, "Main Span Width (ft.)",
                    span, "WidthString",
                    "Measure the structure width to the nearest 0.1 foot.")
                        .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
                    _SmartPropertyGrid.AppendProperty(
                    propertyHandle, span.ID, "Main Span Height (ft.)",
                    span, "HeightString",
                    "Measure the structure height to the nearest 0.1 foot.")
                        .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
                    // Add "Riffle Bankfull Width" to the end of the "Main Span" section
                    _SmartPropertyGrid.AppendProperty(
                        propertyHandle, survey.ID, "Riffle Bankfull Width (ft.)",
                        survey, "RiffleBankFullWidthString",
                        "Measure the bankfull width of the stream, perpendicular to the direction of flow, to the nearest 0.1 foot. Bankfull width is the channel width at the point where water has filled the principal channel and just begins to flow onto the active floodplain.")
                            .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)999);
                    _SmartPropertyGrid.ExpandProperty(propertyHandle, false);
                    }
                }

            // Plugged
            bool isPlugged = (survey.PluggedLocation == LocationPluggedCrushed.Inlet) && (survey.PluggedPercent > 0);
            // Yes only when the location is Inlet and the percent is above zero. For example, a
            // plug at the Outlet of 40% gives No, and an Inlet plug of 0% gives No.
            propertyHandle = _SmartPropertyGrid.AppendManagedProperty(rootCategoryHandle, (int)DataFields.boolChange,
                "Is Debris blocking Inlet?", typeof(bool), isPlugged,
                "Is there debris blocking the inlet?");
            propertyHandle.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // The percent limits are shorts from -1 to 100, unlike the decimal limits used for the
            // lengths.
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Plugged %",
                survey, "PluggedPercentString",
                "The plugged percentage to the nearest 20%.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((short)-1, (short)100);
            _SmartPropertyGrid.AppendProperty(
                propertyHandle, survey.ID, "Plugged Location",
                survey, "PluggedLocation",
                "The location of the plugged material.");
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);

            // Calculated Passability must be calculated during the continuity check.  Will be on the continuity check form and read-only here.
            rootCategoryHandle = _SmartPropertyGrid.AppendRootCategory(0, "Passability Ratings");
            // Read-only here. The grid displays the value but never edits it.
            SmartPropertyGridExtensions.SetPropertyReadOnly(
                _SmartPropertyGrid.AppendProperty(rootCategoryHandle, survey.ID, "Calculated Passability",
                survey, "CalculatedPassability",
                "Values: 0 - Most species cannot pass at most stream flows; 0.5 - Some species cannot pass at most stream flows; 0.9 - Barrier at high flows; 1 - No passage problem."));
            // Limits the entry to -1 through 1.
            _SmartPropertyGrid.AppendProperty(rootCategoryHandle, survey.ID, "User Defined Passability",
                survey, "DefinedPassabilityString",
                "Enter in a value 0-1 to the nearest 0.1.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx((decimal)-1, (decimal)1);

            propertyHandleMulti = _SmartPropertyGrid.AppendProperty(rootCategoryHandle, survey.ID, "User Defined Passability Comments",
                survey, "PassabilityComments",
                "Record comments related to Passability Determination.", new EditorAttribute(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            propertyHandleMulti.Property.Look = new PropertyMultilineEditLook();
            propertyHandleMulti.Property.HeightMultiplier = 3;
            _SmartPropertyGrid.ExpandProperty(propertyHandle, false);


            // Done
            _SmartPropertyGrid.AdjustLabelColumn();
            // The label column is fitted once every row exists, and then the grid is redrawn so
            // the rebuilt rows appear.
            _SmartPropertyGrid.Refresh();
            }
            #endregion
        }
    }
