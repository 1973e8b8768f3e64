/*
 * Shows a stream crossing survey's span measurements in a property grid and lets the user add or
 * delete spans. PopulateData clears and rebuilds the whole grid from a survey and its culvert,
 * binding each row to a survey or span property and keeping the last span it lists in _MaxSpan. A
 * click on an Add or Delete link first saves every span, then inserts or deletes a row in
 * CULV_StreamCrossingSpan, reloads the survey's span list and calls PopulateData again.
 * PropertyChanged shows or hides the velocity rows by measuring method and opens the perch height
 * row. PopulateData must run before any link click, because the click handler reads _Survey.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Culvert
{
    internal class SurveySpanControl : UserControl
    {
        /// <summary>
        /// Ids for the grid rows whose edits PropertyChanged reacts to. Other rows carry survey.ID
        /// or sp.ID as their Id, so a record ID equal to one of these negative values would send
        /// that row into the PropertyChanged switch as well.
        /// </summary>
        private enum DataFields
        {
            IsPerched = -1,
            Outlet = -2,
            Inlet = -3,
            Depth = -4,
            MeasuredWith = -5
        }

        /// <summary>
        /// Last span in SpanList order as of the latest PopulateData, or null when the survey has
        /// no spans; Add uses it for the new span's number and its starting sizes.
        /// </summary>
        private OM.PCL.StreamCrossingSpan _MaxSpan = null;
        /// <summary>
        /// Set by PopulateData and read by the link handler, which passes it and _Culvert back to
        /// PopulateData to rebuild the grid after an add or delete.
        /// </summary>
        private OM.PCL.StreamCrossingSurvey _Survey = null;
        private OM.PCL.Culvert _Culvert = null;

        private System.ComponentModel.IContainer components = null;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        public SurveySpanControl()
        {
            InitializeComponent();
            // The grid only exists after InitializeComponent, so its style is set here and not
            // before.
            this._SmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
        }

        /// <summary>
        /// Every span is saved before the action runs, even if the user then answers No, so grid
        /// edits are stored before PopulateSpanList reloads the list.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs e)
        {
            foreach(OM.PCL.StreamCrossingSpan sp in _Survey.SpanList)
            {
                sp.Save();
            }
            // Tags are "Delete" or "Add", set in PopulateData; any other tag does nothing after
            // the save.
            switch (e.PropertyEnum.Property.Tag.ToString())
            {
            case "Delete":
                if (MessageBox.Show("Delete Span?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // The Delete link's Id is the sp.ID of the span it was appended under.
                    int spanID = e.PropertyEnum.Property.Id;
                    // Matching SurveyID as well keeps the delete to a span of this survey.
                    VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(OM.PCL.DAL.OMDAL.ConnectionProvider, "DELETE FROM CULV_StreamCrossingSpan WHERE ID=@ID AND SurveyID=@SurveyID", "@ID", spanID, "@SurveyID", this._Survey.ID);
                    // Reloads the list from the database and rebuilds the grid, which also resets
                    // _MaxSpan and moves the Delete link to the new last span.
                    _Survey.PopulateSpanList();
                    PopulateData(_Survey, _Culvert);
                }
                break;
            case "Add":
                if (MessageBox.Show("Add new Span?", "Add Span", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Used when there are no spans: the first span gets number 1, sizes of -1 (the
                    // lowest value the size validators allow) and Unknown material.
                    short newSpanNumber = 1;
                    decimal spanLength = -1;
                    decimal spanHeight = -1;
                    decimal spanWidth = -1;
                    OM.PCL.CulvertMaterial spanMaterial = OM.PCL.CulvertMaterial.Unknown;
                    if(_MaxSpan != null)
                    {
                        // Numbers the new span one past the last listed span and copies its sizes
                        // and material, e.g. a last span number of 2 gives span 3 with span 2's
                        // length, width, height and material.
                        newSpanNumber = (short)(_MaxSpan.SpanNumber + 1);
                        spanLength = _MaxSpan.Length;
                        spanWidth = _MaxSpan.Width;
                        spanHeight = _MaxSpan.Height;
                        spanMaterial = _MaxSpan.Material;
                    }
                    VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(OM.PCL.DAL.OMDAL.ConnectionProvider,
                          "INSERT INTO CULV_StreamCrossingSpan (SurveyID, SpanNumber, Length, Width, Height, Material)\r\n" +
                          "                          VALUES (@SurveyID, @SpanNumber, @Length, @Width, @Height, @Material) "
                          , "@SurveyID", this._Survey.ID
                          , "@SpanNumber", newSpanNumber
                          , "@Length", spanLength
                          , "@Width", spanWidth
                          , "@Height", spanHeight
                          , "@Material", spanMaterial
                          );
                    _Survey.PopulateSpanList();
                    PopulateData(_Survey, _Culvert);
                }
                break;
            }
        }

        /// <summary>
        /// Errors here are shown to the user through DisplayException rather than passed back to
        /// the grid.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)DataFields.MeasuredWith:
                        OM.PCL.MeasureWith valueMeasureWith = (OM.PCL.MeasureWith)e.PropertyEnum.Property.Value.GetValue();
                        // FloatObject shows only Outlet, MechanicalFlowMeter shows Outlet, Inlet
                        // and Depth, and any other method hides all three. PopulateData applies
                        // the same rule when it builds the grid, so both places must change
                        // together.
                        if(valueMeasureWith == OM.PCL.MeasureWith.FloatObject)
                        {
                            VisualHint.SmartPropertyGrid.PropertyEnumerator enumVelocityOutlet = _SmartPropertyGrid.FindProperty((int)DataFields.Outlet);
                            _SmartPropertyGrid.ShowProperty(enumVelocityOutlet, true);
                            enumVelocityOutlet = _SmartPropertyGrid.FindProperty((int)DataFields.Inlet);
                            _SmartPropertyGrid.ShowProperty(enumVelocityOutlet, false);
                            enumVelocityOutlet = _SmartPropertyGrid.FindProperty((int)DataFields.Depth);
                            _SmartPropertyGrid.ShowProperty(enumVelocityOutlet, false);
                        }
                        else if (valueMeasureWith == OM.PCL.MeasureWith.MechanicalFlowMeter)
                        {
                            VisualHint.SmartPropertyGrid.PropertyEnumerator enumVelocityOutlet = _SmartPropertyGrid.FindProperty((int)DataFields.Outlet);
                            _SmartPropertyGrid.ShowProperty(enumVelocityOutlet, true);
                            enumVelocityOutlet = _SmartPropertyGrid.FindProperty((int)DataFields.Inlet);
                            _SmartPropertyGrid.ShowProperty(enumVelocityOutlet, true);
                            enumVelocityOutlet = _SmartPropertyGrid.FindProperty((int)DataFields.Depth);
                            _SmartPropertyGrid.ShowProperty(enumVelocityOutlet, true);
                        }
                        else
                        {
                            VisualHint.SmartPropertyGrid.PropertyEnumerator enumVelocityOutlet = _SmartPropertyGrid.FindProperty((int)DataFields.Outlet);
                            _SmartPropertyGrid.ShowProperty(enumVelocityOutlet, false);
                            enumVelocityOutlet = _SmartPropertyGrid.FindProperty((int)DataFields.Inlet);
                            _SmartPropertyGrid.ShowProperty(enumVelocityOutlet, false);
                            enumVelocityOutlet = _SmartPropertyGrid.FindProperty((int)DataFields.Depth);
                            _SmartPropertyGrid.ShowProperty(enumVelocityOutlet, false);
                        }
                        break;
                    // Opening or closing the IsPerched row shows or hides its Perch Height child.
                    case (int)DataFields.IsPerched:
                        bool blnIsPerched = (bool)e.PropertyEnum.Property.Value.GetValue();
                        _SmartPropertyGrid.ExpandProperty(e.PropertyEnum, blnIsPerched);
                        break;
                }
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this.ParentForm);
            }
        }

        /// <summary>
        /// Clears the grid and rebuilds it from scratch, so any earlier rows and expand states are
        /// lost. It also stores survey and culvert for the link handler and recomputes _MaxSpan.
        /// </summary>
        public void PopulateData(OM.PCL.StreamCrossingSurvey survey, OM.PCL.Culvert culvert)
        {
            this._Survey = survey;
            this._Culvert = culvert;
            this._MaxSpan = null;
            _SmartPropertyGrid.Clear();
            VisualHint.SmartPropertyGrid.PropertyEnumerator rootCategory = _SmartPropertyGrid.AppendRootCategory(0, "Primary Span Measurements");
            VisualHint.SmartPropertyGrid.PropertyEnumerator propertyIsPerch = _SmartPropertyGrid.AppendProperty(rootCategory, (int)DataFields.IsPerched, "Is Perched?", survey, "IsPerched", "Is the outlet elevated above the downstream water surface?");
            // Shows the bool value as Yes and No instead of True and False.
            propertyIsPerch.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Appended under the IsPerched row, so it is visible only while that row is expanded.
            VisualHint.SmartPropertyGrid.PropertyEnumerator propertyPerchHeight = _SmartPropertyGrid.AppendProperty(propertyIsPerch, survey.ID, "Perch Height (ft.)", survey, "PerchHeightString", "The vertical distance from the downstream water surface to the bottom of the stream crossing structure to the nearest 0.1 foot. Enter 0 if not perched.");
            // Accepts values from -1 to 999; the same range is used for every numeric measurement
            // in this grid.
            propertyPerchHeight.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);

            _SmartPropertyGrid.ExpandProperty(propertyIsPerch, survey.IsPerched);

            _SmartPropertyGrid.AppendProperty(rootCategory, survey.ID, "Water Depth Inlet (ft.)", survey, "StructureWaterDepthInletString", "The water depth at the inlet to the nearest 0.1 foot.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.AppendProperty(rootCategory, survey.ID, "Water Depth Outlet (ft.)", survey, "StructureWaterDepthOutletString", "The water depth at the outlet to the nearest 0.1 foot.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.AppendProperty(rootCategory, survey.ID, "Embedded Depth Inlet (ft.)", survey, "StructureEmbeddedDepthInletString", "The depth of streambed substrate to the nearest 0.1 foot just inside the inlet.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.AppendProperty(rootCategory, survey.ID, "Embedded Depth Outlet (ft.)", survey, "StructureEmbeddedDepthOutletString", "The depth of streambed substrate to the nearest 0.1 foot just inside the outlet.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);

            // A property row, not a category, bound to the measuring method; the three velocity
            // rows below are its children.
            VisualHint.SmartPropertyGrid.PropertyEnumerator velocityRootCategory = _SmartPropertyGrid.AppendProperty(rootCategory, (int)DataFields.MeasuredWith, "Water Velocity Measured With", survey, "StructureWaterVelocityMeasuredWith", "How the water velocity was measured.");

            VisualHint.SmartPropertyGrid.PropertyEnumerator VelocityInlet = _SmartPropertyGrid.AppendProperty(velocityRootCategory, (int)DataFields.Inlet, "Water Velocity Inlet (ft/sec)", survey, "StructureWaterVelocityInletString", "The water velocity at the inlet of the structure. Current meter required, otherwise enter velocity by dividing the length of structure by the time it took an object to float through structure.");
            VelocityInlet.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            // All three velocity rows start hidden and are then shown by method below, the same
            // rule PropertyChanged uses.
            _SmartPropertyGrid.ShowProperty(VelocityInlet, false);

            VisualHint.SmartPropertyGrid.PropertyEnumerator VelocityOutlet = _SmartPropertyGrid.AppendProperty(velocityRootCategory, (int)DataFields.Outlet, "Water Velocity Outlet (ft/sec)", survey, "StructureWaterVelocityOutletString", "The water velocity at the outlet of the structure. Current meter required, otherwise enter velocity by dividing the length of structure by the time it took an object to float through structure.");
            VelocityOutlet.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.ShowProperty(VelocityOutlet, false);

            VisualHint.SmartPropertyGrid.PropertyEnumerator VelocityDepth = _SmartPropertyGrid.AppendProperty(velocityRootCategory, (int)DataFields.Depth, "Water Velocity Depth (ft.)", survey, "StructureWaterVelocityMeasuredString", "The depth at which the water velocity measurement was taken to the nearest 0.1 foot. Enter 0 if at surface.");
            VelocityDepth.Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
            _SmartPropertyGrid.ShowProperty(VelocityDepth, false);

            if (survey.StructureWaterVelocityMeasuredWith == OM.PCL.MeasureWith.FloatObject)
            {
                _SmartPropertyGrid.ShowProperty(VelocityOutlet, true);
            }
            else if (survey.StructureWaterVelocityMeasuredWith == OM.PCL.MeasureWith.MechanicalFlowMeter)
            {
                _SmartPropertyGrid.ShowProperty(VelocityInlet, true);
                _SmartPropertyGrid.ShowProperty(VelocityOutlet, true);
                _SmartPropertyGrid.ShowProperty(VelocityDepth, true);
            }

            _SmartPropertyGrid.ExpandProperty(velocityRootCategory, true);

            // With no spans, only an Add link is shown, with survey.ID as its Id.
            if (survey.SpanList.Count() == 0)
            {
                rootCategory = _SmartPropertyGrid.AppendRootCategory(0, "No Spans Defined");
                _SmartPropertyGrid.AppendHyperLinkProperty(rootCategory, survey.ID, "Add Span...", "").Property.Tag = "Add";
            }
            else
            {
                // The main span category is opened before the loop, and only spans numbered above
                // 1 start a new category, so span 1's rows fall under this heading.
                rootCategory = _SmartPropertyGrid.AppendRootCategory(0, "Span 1 (Main Span)");
                foreach(OM.PCL.StreamCrossingSpan sp in survey.SpanList)
                {
                    if(sp.SpanNumber > 1)
                    {
                        rootCategory = _SmartPropertyGrid.AppendRootCategory(0, "Span " + sp.SpanNumber.ToString());
                    }

                    _SmartPropertyGrid.AppendProperty(rootCategory, sp.ID, "Length (ft.)", sp, "LengthString", "Measure the structure length to the nearest 0.1 foot.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
                    _SmartPropertyGrid.AppendProperty(rootCategory, sp.ID, "Width (ft.)", sp, "WidthString", "Measure the structure width to the nearest 0.1 foot.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
                    _SmartPropertyGrid.AppendProperty(rootCategory, sp.ID, "Height (ft.)", sp, "HeightString", "Measure the structure height to the nearest 0.1 foot.").Property.Value.Validator = new DALRINOR.SmartPropertyGrid.PropertyValidatorMinMaxEx(Decimal.MinusOne, 999m);
                    _SmartPropertyGrid.AppendProperty(rootCategory, sp.ID, "Material", sp, "Material", "Indicate the material which best describes the structure.");

                    // Only the highest-numbered span gets a Delete link, and span 1 never does.
                    // For example, with spans 1, 2 and 3, only span 3 can be deleted. This relies
                    // on span numbers running 1 to Count.
                    if (sp.SpanNumber > 1 && sp.SpanNumber == survey.SpanList.Count())
                        _SmartPropertyGrid.AppendHyperLinkProperty(rootCategory, sp.ID, "Delete Span...", "").Property.Tag = "Delete";

                    // After the loop this holds the last span listed, which Add treats as the
                    // highest span.
                    _MaxSpan = sp;
                }
                // The Add link goes under the last span's category.
                _SmartPropertyGrid.AppendHyperLinkProperty(rootCategory, survey.ID, "Add Span...", "").Property.Tag = "Add";
            }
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
        /// Builds and lays out the grid and wires both the PropertyChanged and
        /// HyperLinkPropertyClicked handlers.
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
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            //
            // SurveySpanControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SmartPropertyGrid);
            this.Name = "SurveySpanControl";
            this.Size = new System.Drawing.Size(349, 573);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
