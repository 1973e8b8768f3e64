/*
 * Loads map display options from the application settings into form properties, shows them in a
 * property grid, and writes back only the values the user changed. Form_Load reads each setting
 * into a public property and keeps a copy in a matching "Original" field. PopulatePropertyGrid
 * then adds a grid row for each property, naming it by string. On Apply, each property is compared
 * with its copy; only values that differ are written, and the copy is updated so a repeated Apply
 * skips them. Conditional visibility is compared against the view itself and is applied through a
 * long-process dialog.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.SmartPropertyGrid;

using VELVATEC.Roadsoft.Core;
using View = VELVATEC.Roadsoft.Core.View;
using VELVATEC.Roadsoft.Shared;

using VisualHint.SmartPropertyGrid;

#endregion

namespace VELVATEC.Roadsoft.Map
{
    public class MapSettingsForm : RSLDCBaseForm
    {
        #region Enums

        /// <summary>
        /// The CoordinateFormat setting is stored as an integer and cast to this enum, so member
        /// order is the mapping: 0 is Degrees and 1 is Decimal, matching what Apply writes back.
        /// </summary>
        private enum CoordFormat
        {
            Degrees,
            Decimal
        }

        #endregion

        #region Fields

        /// <summary>
        /// View given to the constructor; Load reads its conditional visibility, and Apply changes
        /// that, its viewer scrollbars and its visible extent.
        /// </summary>
        private View _CurrentView;

        /// <summary>
        /// Entries must match CoordFormat member names, because Apply tests the chosen string
        /// against CoordFormat.Degrees.ToString() and stores 1 for anything else. The list order
        /// only sets the display order in the grid.
        /// </summary>
        private List<string> CoordinateFormatList = new List<string>() { "Decimal", "Degrees" };
        /// <summary>
        /// Each "Original" field holds the value as of Load or the last Apply, and is the baseline
        /// Apply compares against to decide whether to write a setting.
        /// </summary>
        private string _CoordinateFormatOrignal;
        private bool _MapScrollbarsVisibleOriginal;
        private bool _ScalebarVisibleOriginal;
        /// <summary>
        /// Allowed scalebar units; Load replaces a stored value missing from this list with the
        /// first entry, US_Survey_Foot.
        /// </summary>
        private List<string> ScalebarUnitsList = new List<string>() { "US_Survey_Foot", "US_Survey_Mile", "Meter", "Kilometer", "Yard" };
        private string _ScalebarUnitsOriginal;
        private Color _SpatialSelectionInfoColorOriginal;
        private int _SpatialSelectionInfoDistanceOriginal;
        /// <summary>
        /// Allowed buffer units; an unknown stored value makes Load use US_Survey_Foot and also
        /// reset the distance to 150.
        /// </summary>
        private List<string> SpatialSelectionInfoUnitsList = new List<string>() { "US_Survey_Foot", "Meter" };
        private string _SpatialSelectionInfoUnitsOriginal;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private Button _ApplyButton;

        #endregion

        #region Properties

        /// <summary>
        /// Shown in the grid as "On"/"Off" rather than True/False (see PopulatePropertyGrid).
        /// </summary>
        public bool ConditionalVisibilityOn { get; set; }

        public string CoordinateFormat { get; set; }

        [PropertyLook(typeof(PropertyCheckboxLook))]
        [PropertyFeel("checkbox")]
        public bool MapScrollbarsVisible { get; set; }

        [PropertyLook(typeof(PropertyCheckboxLook))]
        [PropertyFeel("checkbox")]
        public bool ScalebarVisible { get; set; }

        public string ScalebarUnits { get; set; }

        public Color SpatialSelectionInfoColor { get; set; }


        /// <summary>
        /// The 1 to 500 limit applies to edits made in the grid; the value Load reads from settings
        /// is used as it is.
        /// </summary>
        [PropertyValidator(typeof(PropertyValidatorMinMax), 1, 500)]
        [PropertyFeel("editupdown")]
        public int SpatialSelectionInfoDistance { get; set; }

        public string SpatialSelectionInfoUnits { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// currentView is dereferenced in Load and Apply without a null check, so a view must be
        /// passed.
        /// </summary>
        public MapSettingsForm(View currentView)
        {
            InitializeComponent();

            _ApplyButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

            //To increase SmartPropertyGrid usability it has multiple styles
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _CurrentView = currentView;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes each changed option to Settings.Default and moves its baseline forward, then
        /// applies the view-level changes.
        /// </summary>
        private void _ApplyButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Example: choosing "Decimal" fails the Degrees test, so the setting becomes 1;
                // choosing "Degrees" stores 0.
                if (CoordinateFormat != _CoordinateFormatOrignal)
                {
                    if (CoordinateFormat == CoordFormat.Degrees.ToString())
                    {
                        Roadsoft.Map.Properties.Settings.Default.CoordinateFormat = 0;
                    }
                    else
                    {
                        Roadsoft.Map.Properties.Settings.Default.CoordinateFormat = 1;
                    }

                    _CoordinateFormatOrignal = CoordinateFormat;
                }

                if (ScalebarVisible != _ScalebarVisibleOriginal)
                {
                    Roadsoft.Map.Properties.Settings.Default.ScalebarVisible = ScalebarVisible;
                    _ScalebarVisibleOriginal = ScalebarVisible;
                }

                if (ScalebarUnits != _ScalebarUnitsOriginal)
                {
                    Roadsoft.Map.Properties.Settings.Default.ScalebarUnits = ScalebarUnits;
                    _ScalebarUnitsOriginal = ScalebarUnits;
                }

                if (SpatialSelectionInfoColor != _SpatialSelectionInfoColorOriginal)
                {
                    Roadsoft.Map.Properties.Settings.Default.SpatialSelectionInfoColor = SpatialSelectionInfoColor;
                    _SpatialSelectionInfoColorOriginal = SpatialSelectionInfoColor;
                }

                if (SpatialSelectionInfoDistance != _SpatialSelectionInfoDistanceOriginal)
                {
                    Roadsoft.Map.Properties.Settings.Default.SpatialSelectionInfoDistance = SpatialSelectionInfoDistance;
                    _SpatialSelectionInfoDistanceOriginal = SpatialSelectionInfoDistance;
                }

                if (SpatialSelectionInfoUnits != _SpatialSelectionInfoUnitsOriginal)
                {
                    Roadsoft.Map.Properties.Settings.Default.SpatialSelectionInfoUnits = SpatialSelectionInfoUnits;
                    _SpatialSelectionInfoUnitsOriginal = SpatialSelectionInfoUnits;
                }

                // Compared with the view's current state instead of a stored copy, so a change is
                // detected even if the view was altered after Load.
                if (_CurrentView.ConditionalVisibilityOn != ConditionalVisibilityOn)
                {
                    UpdateConditionalVisibility();
                }

                // The viewer gets ScrollBars.Both when visible and ScrollBars.None otherwise, so
                // the change shows at once as well as being saved.
                if (_MapScrollbarsVisibleOriginal != MapScrollbarsVisible)
                {
                    _CurrentView.Viewer.ScrollBars = MapScrollbarsVisible ? ScrollBars.Both : ScrollBars.None;
                    Roadsoft.Map.Properties.Settings.Default.MapScrollbarsVisible = MapScrollbarsVisible;
                    _MapScrollbarsVisibleOriginal = MapScrollbarsVisible;
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining steps; settings written before it stay written
                // and their baselines stay updated.
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Fills every property and its baseline from settings, correcting invalid unit values, and
        /// builds the grid only after all of them are set.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                ConditionalVisibilityOn = _CurrentView.ConditionalVisibilityOn;

                // The integer is cast without a range check; a stored 5 would yield an enum whose
                // ToString is "5", which is not in CoordinateFormatList.
                CoordFormat af = (CoordFormat)Roadsoft.Map.Properties.Settings.Default.CoordinateFormat;
                CoordinateFormat = af.ToString();
                _CoordinateFormatOrignal = CoordinateFormat;

                ScalebarVisible = Roadsoft.Map.Properties.Settings.Default.ScalebarVisible;
                _ScalebarVisibleOriginal = ScalebarVisible;

                ScalebarUnits = Roadsoft.Map.Properties.Settings.Default.ScalebarUnits;
                if (!ScalebarUnitsList.Contains(ScalebarUnits))
                {
                    ScalebarUnits = ScalebarUnitsList[0];
                }
                // The baseline is taken after the fallback, so a replaced unit counts as unchanged
                // and is not written on Apply unless the user edits it.
                _ScalebarUnitsOriginal = ScalebarUnits;

                SpatialSelectionInfoColor = Roadsoft.Map.Properties.Settings.Default.SpatialSelectionInfoColor;
                _SpatialSelectionInfoColorOriginal = SpatialSelectionInfoColor;

                SpatialSelectionInfoDistance = Roadsoft.Map.Properties.Settings.Default.SpatialSelectionInfoDistance;

                SpatialSelectionInfoUnits = Roadsoft.Map.Properties.Settings.Default.SpatialSelectionInfoUnits;
                if (!SpatialSelectionInfoUnitsList.Contains(SpatialSelectionInfoUnits))
                {
                    SpatialSelectionInfoUnits = SpatialSelectionInfoUnitsList[0];
                    // The distance is reset together with the units because the number only means
                    // something in its unit; both baselines below are taken after this reset.
                    SpatialSelectionInfoDistance = 150;
                }

                _SpatialSelectionInfoDistanceOriginal = SpatialSelectionInfoDistance;
                _SpatialSelectionInfoUnitsOriginal = SpatialSelectionInfoUnits;

                MapScrollbarsVisible = Roadsoft.Map.Properties.Settings.Default.MapScrollbarsVisible;
                _MapScrollbarsVisibleOriginal = MapScrollbarsVisible;

                PopulatePropertyGrid();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
                // Disabling the button and grid keeps a partly loaded form from writing its values
                // back.
                _ApplyButton.Enabled = false;
                _SmartPropertyGrid.Enabled = false;
            }
        }

        /// <summary>
        /// Adds five root categories with their rows. Each AppendProperty call names a form
        /// property by string, so renaming a property means updating the matching string here.
        /// </summary>
        private void PopulatePropertyGrid()
        {

            PropertyEnumerator ConditionalVisibilityCategory = _SmartPropertyGrid.AppendRootCategory(0, "Conditional Visibility");

            string desc = string.Format("Conditional Visibility uses Legal System values for features to " +
                "determine which features will be displayed at a zoom level. For example, when zoomed out " + 
                "to where the whole jurisdiction is in view with Conditional Visibility on, only features on " + 
                "State Trunk (or State Trunk road segments) will be visible.  Zooming in will gradually display more features, " + 
                "based on their Legal System value.{0}{0}Turning Conditional " + 
                "Visiblity off will ensure that all features at all zoom levels are displayed, but will incur a performance hit in drawing.", System.Environment.NewLine);

            PropertyEnumerator ConditionalVisibility = _SmartPropertyGrid.AppendProperty(ConditionalVisibilityCategory, 0, "Conditional Visibility", this, "ConditionalVisibilityOn", desc);
            // Replaces the displayed True/False labels of the boolean with "On"/"Off".
            ConditionalVisibility.Property.Value.ResetDisplayedValues(new string[2] { "On", "Off" });

            PropertyEnumerator ScalebarCategory = _SmartPropertyGrid.AppendRootCategory(0, "Scalebar");
            PropertyEnumerator ScalebarVisibility = _SmartPropertyGrid.AppendProperty(ScalebarCategory, 0, "Scalebar Visible", this, "ScalebarVisible", "Whether the map scalebar is displayed or not.");

            ConditionalVisibility = _SmartPropertyGrid.AppendProperty(ScalebarCategory, 0, "Scalebar Units", this, "ScalebarUnits", "The unit of measurement to be displayed by the scalebar.", new PropertyValueDisplayedAsAttribute(false, ScalebarUnitsList.ToArray()));

            PropertyEnumerator MapCoordCategory = _SmartPropertyGrid.AppendRootCategory(0, "Map Coordinate Info");
            // Drop-down values come from CoordinateFormatList, so they stay in step with the names
            // Apply compares against.
            PropertyEnumerator CoordFormat = _SmartPropertyGrid.AppendProperty(MapCoordCategory, 0, "Coordinate Format", this, "CoordinateFormat", "Display the current mouse pointer location in Degrees/Minutes/Seconds or Decimal GPS coordinates.", new PropertyValueDisplayedAsAttribute(false, CoordinateFormatList.ToArray()));

            PropertyEnumerator SpatialSelectionInfoCategory = _SmartPropertyGrid.AppendRootCategory(0, "Spatial Selection Info");

            PropertyEnumerator SpatialSelectionInfoColor = _SmartPropertyGrid.AppendProperty(SpatialSelectionInfoCategory, 0, "Spatial Selection Color", this, "SpatialSelectionInfoColor", "The color of the shape displayed to show the Spatial Selection Information");
            PropertyEnumerator SpatialSelectionInfoDistance = _SmartPropertyGrid.AppendProperty(SpatialSelectionInfoCategory, 0, "Spatial Selection Distance", this, "SpatialSelectionInfoDistance", "The distance to be buffered around a shape to determine shapes near the selected shape for Spatial Selection Information");
            PropertyEnumerator SpatialSelectionInfoUnits = _SmartPropertyGrid.AppendProperty(SpatialSelectionInfoCategory, 0, "Spatial Selection Units", this, "SpatialSelectionInfoUnits", "The unit of measure used to buffer around the selected shape for Spatial Selection Information", new PropertyValueDisplayedAsAttribute(false, SpatialSelectionInfoUnitsList.ToArray()));


            PropertyEnumerator General = _SmartPropertyGrid.AppendRootCategory(0, "General");
            PropertyEnumerator MapScrollbarsVisible = _SmartPropertyGrid.AppendProperty(General, 0, "Map Scrollbars Visible", this, "MapScrollbarsVisible", "Whether the map viewer scrollbars are visible (which allows panning without changing current map mode).");

            // Called after all rows exist so the label column can be sized to the longest label.
            _SmartPropertyGrid.AdjustLabelColumn();

        }

        /// <summary>
        /// Sets the view's ConditionalVisibilityOn as the task given to LongProcessRunnerForm.
        /// ShowDialog is modal, so the extent refresh and the cursor reset run only after the
        /// dialog closes.
        /// </summary>
        private void UpdateConditionalVisibility()
        {
            ThreadStart tsk = delegate()
            {
                _CurrentView.ConditionalVisibilityOn = ConditionalVisibilityOn;
            };

            using (LongProcessRunnerForm lprf = new LongProcessRunnerForm(tsk, "Updating Conditional Visibility..."))
            {
                Cursor = Cursors.WaitCursor;
                lprf.ShowDialog(this);
                _CurrentView.UpdateViewerVisibleExtent();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Disposes the designer container, when it exists, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Grid in a percent-sized first row filling the space, Apply button in an auto-sized
        /// second row anchored to the right. Form_Load and the Apply click handler are attached
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            _TableLayoutPanel = new TableLayoutPanel();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            _ApplyButton = new Button();
            _TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).BeginInit();
            SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.ColumnCount = 1;
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _TableLayoutPanel.Controls.Add(_SmartPropertyGrid, 0, 0);
            _TableLayoutPanel.Controls.Add(_ApplyButton, 0, 1);
            _TableLayoutPanel.Dock = DockStyle.Fill;
            _TableLayoutPanel.Location = new Point(0, 0);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 2;
            _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.Size = new Size(324, 361);
            _TableLayoutPanel.TabIndex = 24;
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BorderStyle = BorderStyle.None;
            _SmartPropertyGrid.CommentsHeight = 70;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.Dock = DockStyle.Fill;
            _SmartPropertyGrid.Location = new Point(3, 3);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            _SmartPropertyGrid.Size = new Size(318, 322);
            _SmartPropertyGrid.TabIndex = 23;
            _SmartPropertyGrid.TabKeyNavigationMode = (VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes)2;
            _SmartPropertyGrid.Text = "propertyGrid1";
            // 
            // _ApplyButton
            // 
            _ApplyButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _ApplyButton.AutoSize = true;
            _ApplyButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _ApplyButton.Location = new Point(258, 331);
            _ApplyButton.Name = "_ApplyButton";
            _ApplyButton.Padding = new Padding(2);
            _ApplyButton.Size = new Size(63, 27);
            _ApplyButton.TabIndex = 24;
            _ApplyButton.Text = "Apply";
            _ApplyButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ApplyButton.UseVisualStyleBackColor = true;
            _ApplyButton.Click += new EventHandler(_ApplyButton_Click);
            // 
            // MapSettingsForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(324, 361);
            Controls.Add(_TableLayoutPanel);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MapSettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Map Settings";
            Load += new EventHandler(Form_Load);
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_SmartPropertyGrid).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
