/*
 * A WinForms control that lists the erosion locations of a stream-crossing survey in a
 * SmartPropertyGrid, then shows the survey-wide erosion fields. PopulateData clears and rebuilds
 * the whole grid. It binds each row by property name to a StreamCrossingErosion or to the survey,
 * and stores the survey and culvert in fields. Add and Delete hyperlinks in the grid lead to the
 * click handler, which uses those stored fields. That handler writes the erosion rows, changes the
 * CULV_StreamCrossingErosion table directly, reloads the survey's erosion list and calls
 * PopulateData again. PopulateData must therefore run before any link can be clicked.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Culvert
{
    internal class SurveyErosionControl : UserControl
    {
        /// <summary>
        /// Both fields hold the last arguments given to PopulateData and are null until it runs;
        /// the hyperlink handler reads both of them.
        /// </summary>
        private StreamCrossingSurvey _Survey;
        private OM.PCL.Culvert _Culvert;

        private System.ComponentModel.IContainer components;

        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;

        public SurveyErosionControl()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the grid is created there.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
        }

        /// <summary>
        /// Handles both hyperlink kinds, which are told apart by the Tag that PopulateData sets on
        /// each link.
        /// </summary>
        void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            // Each erosion entry is saved first, so grid edits are written before
            // PopulateErosionList reloads the list and PopulateData discards the current grid.
            foreach (StreamCrossingErosion Erosion in _Survey.ErosionList)
            {
                Erosion.Save();
            }

            // Only the tags "Add" and "Delete" do anything; any other tag falls through after the
            // save loop.
            switch (e.PropertyEnum.Property.Tag.ToString())
            {
                case "Add":
                    if (MessageBox.Show("Add new Erosion Location?", "Add Erosion Location", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // The new row starts with Length, Width and Depth at -1, which is the
                        // lower bound of the validators set in PopulateData, and with Location,
                        // IsReachingStream and MaterialEroded at 0.
                        DALUtils.Inline.ExecuteNonQuery(OM.PCL.DAL.OMDAL.ConnectionProvider, @"INSERT INTO CULV_StreamCrossingErosion (SurveyID, Location, Length, Width, Depth, IsReachingStream, MaterialEroded)
                          VALUES (@SurveyID, 0, -1, -1, -1, 0, 0) ", "@SurveyID", _Survey.ID);
                        _Survey.PopulateErosionList();
                        PopulateData(_Survey, _Culvert);
                    }
                    break;

                case "Delete":
                    if (MessageBox.Show("Delete Erosion Location?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        // PopulateData gives each Delete link the Erosion.ID of its location, so
                        // the link's Id is the row key. The SurveyID condition also limits the
                        // delete to the current survey.
                        int ID = e.PropertyEnum.Property.Id;
                        DALUtils.Inline.ExecuteNonQuery(OM.PCL.DAL.OMDAL.ConnectionProvider, "DELETE FROM CULV_StreamCrossingErosion WHERE ID=@ID AND SurveyID=@SurveyID", "@ID", ID, "@SurveyID", _Survey.ID);
                        _Survey.PopulateErosionList();
                        PopulateData(_Survey, _Culvert);
                    }
                    break;
            }
        }

        public void PopulateData(StreamCrossingSurvey survey, OM.PCL.Culvert culvert)
        {
            _Survey = survey;
            _Culvert = culvert;

            _SmartPropertyGrid.Clear();
            int ID = survey.ID;
            // With an empty list, only an Add link is shown and IsErosionPresent is set to false.
            // With one or more locations it is set to true, so the flag follows the list's count
            // on every rebuild.
            if (survey.ErosionList.Count() == 0)
            {
                PropertyEnumerator krt = _SmartPropertyGrid.AppendRootCategory(0, "No Erosion Defined");
                var hPrp = _SmartPropertyGrid.AppendHyperLinkProperty(krt, ID, "Add Erosion Location...", "");
                hPrp.Property.Tag = "Add";
                survey.IsErosionPresent = false;
            }
            else
            {
                survey.IsErosionPresent = true;
                PropertyEnumerator krt = _SmartPropertyGrid.AppendRootCategory(0, "Erosion Location Information");
                foreach (StreamCrossingErosion Erosion in survey.ErosionList)
                {
                    // Each location becomes a parent row, and its measurements, flags and Delete
                    // link are its children; every child carries the same Erosion.ID.
                    PropertyEnumerator locationsubcategory = _SmartPropertyGrid.AppendProperty(krt, Erosion.ID, "Location", Erosion, "Location", "The location of each distinct eroding area. Left and Right are facing downstream. Note prominent streambank erosion within 50 feet of crossing.");
                    var prp = _SmartPropertyGrid.AppendProperty(locationsubcategory, Erosion.ID, "Length (ft.)", Erosion, "LengthString", "Measure the length of eroded area to the nearest 0.1 foot.");
                    // The measurement rows are bound to the string properties, and values outside
                    // -1 to 999 are rejected (for example 1000 or -2).
                    prp.Property.Value.Validator = new PropertyValidatorMinMaxEx(-1m, 999m);
                    prp = _SmartPropertyGrid.AppendProperty(locationsubcategory, Erosion.ID, "Width (ft.)", Erosion, "WidthString", "Measure the width of eroded area to the nearest 0.1 foot.");
                    prp.Property.Value.Validator = new PropertyValidatorMinMaxEx(-1m, 999m);
                    prp = _SmartPropertyGrid.AppendProperty(locationsubcategory, Erosion.ID, "Depth (ft.)", Erosion, "DepthString", "Measure the depth of eroded area to the nearest 0.1 foot.");
                    prp.Property.Value.Validator = new PropertyValidatorMinMaxEx(-1m, 999m);
                    prp = _SmartPropertyGrid.AppendProperty(locationsubcategory, Erosion.ID, "Is Reaching Stream?", Erosion, "IsReachingStream", "Is the eroded material reaching the stream?");
                    // The two possible values of the property are shown as "Yes" and "No".
                    prp.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
                    prp = _SmartPropertyGrid.AppendProperty(locationsubcategory, Erosion.ID, "Material Eroded", Erosion, "MaterialEroded", "Indicate the soil type which best describes the eroded sediment.");
                    var hPrpDelete = _SmartPropertyGrid.AppendHyperLinkProperty(locationsubcategory, Erosion.ID, "Delete Erosion Location...", "");
                    hPrpDelete.Property.Tag = "Delete";
                    _SmartPropertyGrid.ExpandProperty(locationsubcategory, true);
                }

                 // The survey-wide fields and a second Add link are appended after the loop, so
                 // they appear only when at least one location exists.
                 krt = _SmartPropertyGrid.AppendRootCategory(0, "Overall Erosion Information");
                _SmartPropertyGrid.AppendProperty(krt, survey.ID, "Is Erosion Correctable?", survey, "IsErosionCorrectable", "Can corrective actions be installed to address the erosion problem(s).").Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });
               _SmartPropertyGrid.AppendProperty(krt, survey.ID, "Extent of Erosion", survey, "ErosionExtent", "Indicate the word that best describes the overall extent of erosion near the crossing.");
                var prpM = _SmartPropertyGrid.AppendProperty(krt, survey.ID, "Erosion Notes", survey, "ErosionNotes", "Provide more detail on corrective action options or other notes of interest.",
                    new System.ComponentModel.EditorAttribute(typeof(TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                prpM.Property.Look = new PropertyMultilineEditLook();
                prpM.Property.HeightMultiplier = 3;
                var hPrp = _SmartPropertyGrid.AppendHyperLinkProperty(krt, survey.ID, "Add Erosion Location...", "");
                hPrp.Property.Tag = "Add";
            }
            // The label column is fitted once, after every row has been appended.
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
        /// Designer layout; it also wires the hyperlink click handler that drives Add and Delete.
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
            this._SmartPropertyGrid.Size = new System.Drawing.Size(349, 573);
            this._SmartPropertyGrid.TabIndex = 24;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Cycle;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            // 
            // SurveyErosionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SmartPropertyGrid);
            this.Name = "SurveyErosionControl";
            this.Size = new System.Drawing.Size(349, 573);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
