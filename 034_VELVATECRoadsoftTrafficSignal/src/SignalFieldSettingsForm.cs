/*
 * Builds a settings panel where each field of a traffic signal record gets a checkbox row backed
 * by a TrafficSignalModuleSettings property, so the user can mark fields as visible or hidden. The
 * constructor stores the settings and creates the designer controls. The Load handler then fills
 * the grid with three root categories and one GPS subcategory, twenty-six checkbox rows in all.
 * Each row is bound by object and property name, so the grid reads and edits values on the held
 * settings object, and the form keeps no separate fields for them. The grid stays empty until Load
 * runs, which happens when the form is first shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    internal partial class SignalFieldSettingsForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Settings instance supplied by the caller. Every grid row built in the Load handler
        /// targets it, so it must be set before that handler runs.
        /// </summary>
        private TrafficSignalModuleSettings _Settings;

        /// <summary>
        /// Takes the object whose visibility properties the grid will show. The grid is styled here
        /// but not populated until Load.
        /// </summary>
        public SignalFieldSettingsForm
            (
                TrafficSignalModuleSettings settings
            )
        {
            // Stored before anything else, although only SignalFieldSettingsForm_Load reads it,
            // not InitializeComponent.
            _Settings = settings;
            // Creates the grid and the panel and hooks the Load handler, so
            // SignalFieldSettingsForm_Load can run only after this call.
            InitializeComponent();
            // Must follow InitializeComponent, which creates the grid; before that call the field
            // is still null. The style requested is editable without comments, which fits with the
            // empty comment string every AppendProperty call below passes.
            _SignalFieldSettingsSmartPropertyGrid.SetStyle( SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments );
        }

        /// <summary>
        /// Wired to Load in the designer file. Each row is built in the same four steps: append the
        /// property bound to a named settings member, give it the registered checkbox feel, attach
        /// a new checkbox look, and replace its displayed values with the two labels. To add a
        /// field, copy one whole block under the right category.
        /// </summary>
        private void SignalFieldSettingsForm_Load(object sender, EventArgs e)
        {
            // Reused for every row. After each block it points only at the row just built, and
            // nothing reads it once the next row is appended.
            PropertyEnumerator propertyEnum;
            PropertyCheckboxLook checkBoxLook;
            PropertyEnumerator cat;

            // Every category and property in this method passes 0 as its id, and nothing in this
            // file looks a row up by that id. cat is reassigned for each new root category, so
            // each row attaches to the most recently appended one.
            cat = _SignalFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Signal Location");

            // Arguments are parent, id, label shown in the grid, the object that owns the value,
            // the name of its property, and an empty comment. The name is a plain string that the
            // compiler does not check against TrafficSignalModuleSettings, so renaming a property
            // there means changing the matching string here.
            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "City/Twp", _Settings, "ShowCityTwp", "");
            // The feel sets how the value is edited. "checkbox" fetches the feel registered with
            // the grid under that name rather than building a new one.
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            // A fresh look object per row, so no two rows share one instance.
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            // Replaces the text shown for the row's values with these two labels, so the cell
            // reads Visible or Hidden rather than the raw property value.
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Reference Intersection", _Settings, "ShowReferenceIntersection", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Reference Distance", _Settings, "ShowReferenceDistance", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Milepoint", _Settings, "ShowMilepoint", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Geometry", _Settings, "ShowGeometry", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Agency ID", _Settings, "ShowAgencyID", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Location Description", _Settings, "ShowLocDescription", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            PropertyEnumerator subCat;
            // Nested under the Signal Location category currently held in cat. The GPS row below
            // attaches to subCat instead of cat.
            subCat = _SignalFieldSettingsSmartPropertyGrid.AppendSubCategory(cat, 0, "GPS");

            // The only row in the GPS subcategory.
            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(subCat, 0, "GPS Information", _Settings, "ShowGPSInformation", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            // Starts a new root category. From here on, cat no longer refers to Signal Location,
            // so any later row meant for that category or its GPS subcategory must be added above
            // this line.
            cat = _SignalFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Location Specifications");

            // Location Specifications rows, nine in all, follow the same block pattern.
            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Intersection Meter Number", _Settings, "ShowIntMeterNumber", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Battery Backup", _Settings, "ShowBatteryBackup", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Billable kWh", _Settings, "ShowBillableKWH", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Billable Rate", _Settings, "ShowBillableRate", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Maintained By", _Settings, "ShowMaintainedBy", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Communication Cabinet", _Settings, "ShowCommCabinet", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Off-Peak Flash Mode", _Settings, "ShowFlashMode", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            // Label and property name differ in wording here: the row reads Utility Company but
            // binds ShowUtilCo. When tracing a row to its setting, search by the property string,
            // not the label.
            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Utility Company", _Settings, "ShowUtilCo", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Location Memo", _Settings, "ShowLocationMemo", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            // Third and last root category. Its nine rows run to the end of the method.
            cat = _SignalFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Signal Specifications");
            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Age", _Settings, "ShowAge", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            // Another label that differs from its property: Date Into Operation binds
            // ShowDateIntoOpr.
            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Date Into Operation", _Settings, "ShowDateIntoOpr", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Lens", _Settings, "ShowLens", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Direction Faces", _Settings, "ShowDirectionFaces", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Signal Meter Number", _Settings, "ShowSignalMeterNumber", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Model Number", _Settings, "ShowModelNumber", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Manufacturer", _Settings, "ShowManufacturer", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Traffic Control Order Number", _Settings, "ShowTraffCtlOrdNumber", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            // Last row appended. New rows belong above the call below.
            propertyEnum = _SignalFieldSettingsSmartPropertyGrid.AppendProperty(cat, 0, "Signal Memo", _Settings, "ShowSignalMemo", "");
            propertyEnum.Property.Feel = _SignalFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
            checkBoxLook = new PropertyCheckboxLook();
            propertyEnum.Property.Value.Look = checkBoxLook;
            propertyEnum.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            // Runs after every row exists, so the label column is adjusted against the full set of
            // labels rather than a partial one.
            _SignalFieldSettingsSmartPropertyGrid.AdjustLabelColumn();

        }
    }
}
