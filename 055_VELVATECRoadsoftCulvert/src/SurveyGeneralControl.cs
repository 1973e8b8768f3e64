/*
 * A WinForms control that shows the general fields of a stream-crossing survey in a
 * SmartPropertyGrid, with some rows bound to the survey, some to the culvert and one to the
 * culvert's PR object. PopulateData clears the grid and rebuilds every row, and it keeps no state
 * between calls. The PropertyChanged handler expands or collapses a property whose Id matches the
 * DataFields value, using the property's boolean value. It shows any exception through
 * CommonUtils.DisplayException.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Culvert
{
    internal class SurveyGeneralControl : UserControl
    {
        enum DataFields
        {
            /// <summary>
            /// The handler compares this value, -1, with the Id of a changed property.
            /// </summary>
            IsOvertopping=-1
        }

        private System.ComponentModel.IContainer components;

        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        public SurveyGeneralControl()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the grid is created there.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
        }

        void _SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                int ID = e.PropertyEnum.Property.Id;
                if (ID == (int)DataFields.IsOvertopping)
                {
                    // The value is cast to bool, so true expands the property and false collapses
                    // it. A non-bool value throws, and the catch below reports it.
                    this._SmartPropertyGrid.ExpandProperty(e.PropertyEnum, (bool)e.PropertyEnum.Property.Value.GetValue());
                }
            }
            catch (Exception er)
            {
                CommonUtils.DisplayException(er, ParentForm);
            }
        }

        public void PopulateData(StreamCrossingSurvey survey, OM.PCL.Culvert culvert)
        {
            _SmartPropertyGrid.Clear();
            int ID = survey.ID;
            PropertyEnumerator krt = _SmartPropertyGrid.AppendRootCategory(0, "General Information");
            // Site ID is limited to 50 characters, and Observer(s) gets the same limit below.
            _SmartPropertyGrid.AppendProperty(krt, ID, "Site ID", survey, "SiteID", "Record the Site ID from the watershed map.").Property.Value.Validator = new PropertyValidatorStringLength(50);
            // The waterway is offered from the CulvertLocation.WaterwayLookup values.
            _SmartPropertyGrid.AppendProperty(krt, ID, "Waterway", culvert, "Waterway", "The name of the stream.", new PropertyValueDisplayedAsAttribute(false, CulvertLocation.WaterwayLookup.ToArray()));
            // The road name comes from culvert.PR and is made read-only here.
            SmartPropertyGridExtensions.SetPropertyReadOnly(_SmartPropertyGrid.AppendProperty(krt, ID, "Road Name", culvert.PR, "Name", "The name of the road."));
            _SmartPropertyGrid.AppendProperty(krt, ID, "Observer(s)", survey, "Observers", "Record the full names or first initials and last names of survey crew.").Property.Value.Validator = new PropertyValidatorStringLength(50);
            _SmartPropertyGrid.AppendProperty(krt, ID, "Survey Date", survey, "SurveyDate", "The date that the site was surveyed.");

            PropertyEnumerator loc = _SmartPropertyGrid.AppendSubCategory(krt, 0, "Location");

            var prpL = _SmartPropertyGrid.AppendProperty(loc, ID, "Adjacent Landowner", survey, "AdjacentLandowner", "Record any relevant information about adjacent landowners, such as name or contact information.",
                new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            prpL.Property.Look = new PropertyMultilineEditLook();
            prpL.Property.HeightMultiplier = 3;

            prpL = _SmartPropertyGrid.AppendProperty(loc, ID, "Additional Comments", survey, "LocationComments", "Record any additional relevant site information.",
                new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
            prpL.Property.Look = new PropertyMultilineEditLook();
            prpL.Property.HeightMultiplier = 3;


            // All rows in this method use survey.ID as their Id, and the category rows use 0.
            PropertyEnumerator craeg = _SmartPropertyGrid.AppendSubCategory(loc, 0, "GPS Coordinates");
            var prp = _SmartPropertyGrid.AppendProperty(craeg, ID, "GPS Located", culvert, "IsGPS", "Is the culvert GPS located?");
            prp.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
            // Latitude and Longitude are children of the GPS row and are added only when IsGPS is
            // true at the moment PopulateData runs.
            if (culvert.IsGPS)
            {
                _SmartPropertyGrid.AppendProperty(prp, ID, "Latitude", culvert, "Latitude", "");
                _SmartPropertyGrid.AppendProperty(prp, ID, "Longitude", culvert, "Longitude", "");
            }
            // The GPS row is expanded only when IsGPS is true.
            _SmartPropertyGrid.ExpandProperty(prp, culvert.IsGPS);

            _SmartPropertyGrid.AdjustLabelColumn();
            Refresh();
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
        /// Designer layout; it also wires the PropertyChanged handler.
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
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(349, 414);
            this._SmartPropertyGrid.TabIndex = 24;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Cycle;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            // 
            // SurveyGeneralControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SmartPropertyGrid);
            this.Name = "SurveyGeneralControl";
            this.Size = new System.Drawing.Size(349, 414);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
