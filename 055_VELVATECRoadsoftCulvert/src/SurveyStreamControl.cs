/*
 * Shows a survey's stream and riffle fields in a property grid for editing. PopulateData clears
 * and rebuilds the grid, binding each row to a survey property. Three Yes/No rows, scour pool,
 * upstream pond and head change, hold their detail rows as children and start expanded only when
 * their value is true. PropertyChanged opens or closes those rows when the user changes them. The
 * control keeps no survey state between calls.
 */
using System;
using System.Windows.Forms;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Culvert
{
    internal class SurveyStreamControl : UserControl
    {
        /// <summary>
        /// Ids for the three Yes/No parent rows. All other rows use the survey ID as their Id, so
        /// these negative values keep the PropertyChanged switch from matching them unless a survey
        /// ID equals one of these values.
        /// </summary>
        private enum DataFields
        {
            IsScourPool = -1,
            IsUpstreamPond = -2,
            IsHeadChanged = -3
        }

        private System.ComponentModel.IContainer components = null;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        public SurveyStreamControl()
        {
            InitializeComponent();
            this._SmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
        }

        /// <summary>
        /// Errors are shown to the user through DisplayException with the parent form.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)DataFields.IsScourPool:
                    case (int)DataFields.IsUpstreamPond:
                    case (int)DataFields.IsHeadChanged:
                        // The three rows are bound to bool properties, so the cast gives the new
                        // Yes/No value, and true opens the detail rows under that row.
                        _SmartPropertyGrid.ExpandProperty(e.PropertyEnum, (bool)e.PropertyEnum.Property.Value.GetValue());
                        break;
                }
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this.ParentForm);
            }
        }

        /// <summary>
        /// Rebuilds the whole grid each call, so earlier rows and expand states are discarded.
        /// </summary>
        public void PopulateData(OM.PCL.StreamCrossingSurvey survey, OM.PCL.Culvert culvert)
        {
            _SmartPropertyGrid.Clear();
            // Every row that is not a Yes/No toggle gets the survey ID as its Id.
            int surveyID = survey.ID;

            VisualHint.SmartPropertyGrid.PropertyEnumerator rootCategory = _SmartPropertyGrid.AppendRootCategory(0, "Stream Information");
            _SmartPropertyGrid.AppendProperty(rootCategory, surveyID, "Stream Flow", survey, "StreamFlow", "Choose the value that best describes the stream flow conditions during the survey.");

            VisualHint.SmartPropertyGrid.PropertyEnumerator propertyCatagory = _SmartPropertyGrid.AppendProperty(rootCategory, (int)DataFields.IsScourPool, "Is Scour Pool Present?", survey, "IsScourPoolPresent", "Is the stream channel noticeably wider and deeper directly below the crossing than in other sections of the stream?");
            // Shows the bool as Yes and No instead of True and False.
            propertyCatagory.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Accepts values from -1 to 999, the range used for each numeric measurement here.
            _SmartPropertyGrid.AppendProperty(propertyCatagory, surveyID, "Scour Pool Length", survey, "ScourPoolLengthString", "Measure to the nearest 0.1 foot. Estimate if unable to measure.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.AppendProperty(propertyCatagory, surveyID, "Scour Pool Width", survey, "ScourPoolWidthString", "Measure to the nearest 0.1 foot. Estimate if unable to measure.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.AppendProperty(propertyCatagory, surveyID, "Scour Pool Depth", survey, "ScourPoolDepthString", "Measure to the nearest 0.1 foot. Estimate if unable to measure.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            // Opens the scour pool details only if the survey already records a scour pool.
            _SmartPropertyGrid.ExpandProperty(propertyCatagory, survey.IsScourPoolPresent);

            // The same variable is reused for each Yes/No parent in turn.
            propertyCatagory = _SmartPropertyGrid.AppendProperty(rootCategory, (int)DataFields.IsUpstreamPond, "Is Upstream Pond Present?", survey, "IsUpstreamPondPresent", "Is the stream channel noticeably wider directly above the crossing than in other sections of the stream?");
            propertyCatagory.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            _SmartPropertyGrid.AppendProperty(propertyCatagory, surveyID, "Upstream Pond Length", survey, "UpstreamPondLengthString", "Measure to the nearest 0.1 foot. Estimate if unable to measure.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.AppendProperty(propertyCatagory, surveyID, "Upstream Pond Width", survey, "UpstreamPondWidthString", "Measure to the nearest 0.1 foot. Estimate if unable to measure.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.ExpandProperty(propertyCatagory, survey.IsUpstreamPondPresent);

            propertyCatagory = _SmartPropertyGrid.AppendProperty(rootCategory, (int)DataFields.IsHeadChanged, "Is Head Change Present?", survey, "IsHeadChanged", "Is there a change in head from the upstream side to downstream side?");
            propertyCatagory.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Uses a text box editor, and with the multiline look and three-row height below lets
            // the comments span several lines.
            VisualHint.SmartPropertyGrid.PropertyEnumerator propertyComments = _SmartPropertyGrid.AppendProperty(propertyCatagory, surveyID, "Head Change Comments", survey, "HeadChangeComments", "Record comments related to change in head. Include Height of Head if possible.", new Attribute[] { new System.ComponentModel.EditorAttribute(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)) });
            propertyComments.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            propertyComments.Property.HeightMultiplier = 3;
            _SmartPropertyGrid.ExpandProperty(propertyCatagory, survey.IsHeadChanged);

            // A second top-level category, whose rows have no Yes/No parent and are always
            // visible.
            rootCategory = _SmartPropertyGrid.AppendRootCategory(0, "Riffle Information");
            _SmartPropertyGrid.AppendProperty(rootCategory, surveyID, "Water Depth (ft.)", survey, "RiffleWaterDepthString", "Measure the water depth from the streambed to the water surface to the nearest 0.1 foot.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.AppendProperty(rootCategory, surveyID, "Bankfull Width (ft.)", survey, "RiffleBankFullWidthString", "Measure the bankfull width of the stream, perpendicular to the direction of flow, to the nearest 0.1 foot. Bankfull width is the channel width at the point where water has filled the principal channel and just begins to flow onto the active floodplain.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.AppendProperty(rootCategory, surveyID, "Wetted Width (ft.)", survey, "RiffleWettedWidthString", "Measure the distance between the edges of the water at the time of measurement, perpendicular to the direction of flow, to the nearest 0.1 foot.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.AppendProperty(rootCategory, surveyID, "Water Velocity (ft/sec)", survey, "RiffleWaterVelocityString", "Measure the water velocity at the deepest point of the riffle. ").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.AppendProperty(rootCategory, surveyID, "Measured With", survey, "RiffleMeasuredWith", "How the water velocity was measured.");
            _SmartPropertyGrid.AppendProperty(rootCategory, surveyID, "Dominate Substrate", survey, "RiffleSubstrate", "The value that best describes the material on the bed of the reference riffle.");

            // Runs after all rows are added so the label column fits every label.
            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the grid and wires only the PropertyChanged handler.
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
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = 0.25;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = (VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes)1;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(349, 573);
            this._SmartPropertyGrid.TabIndex = 24;
            this._SmartPropertyGrid.TabKeyNavigationMode = (VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes)2;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = (VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)3;
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            //
            // SurveyStreamControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SmartPropertyGrid);
            this.Name = "SurveyStreamControl";
            this.Size = new System.Drawing.Size(349, 573);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
