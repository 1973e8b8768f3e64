/*
 * Builds a property grid of field-visibility checkboxes when the form loads. Each checkbox is tied
 * to a Show property of the DrivewayModuleSettings object passed to the constructor. The
 * constructor only stores that object. The Load handler, wired up in InitializeComponent, then
 * reads it to build three root categories (location, identification and specifications) with
 * nested sub-categories, and finally adjusts the label column. Every entry is set up in the same
 * three steps: append it under its parent, give it the checkbox feel and look, and relabel its
 * values as Visible and Hidden. The grid and the layout panel that holds it come from the designer
 * part of this partial class.
 */
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Driveway
{
    partial class DrivewayFieldSettingsForm : RSLDCBaseDockableForm
    {
        #region Declarations

        /// <summary>
        /// Settings object whose Show properties the grid reads and edits. It is assigned once in
        /// the constructor and read only by the Load handler, so it must be set before the form
        /// loads.
        /// </summary>
        private DrivewayModuleSettings _Settings;

        #endregion


        #region Constructor

        /// <summary>
        /// Takes the settings to display. No grid content exists until Load runs, so constructing
        /// the form does not yet read anything from the settings.
        /// </summary>
        public DrivewayFieldSettingsForm(DrivewayModuleSettings settings)
        {
            // Assigned before InitializeComponent, because that call attaches the Load handler
            // that uses this field. There is no null check, so a null argument is passed unchanged
            // as the target of every AppendProperty call.
            _Settings = settings;
            InitializeComponent();
        } // End Constructor

        #endregion


        #region Form Events

        /// <summary>
        /// Fills the grid in one pass. Each AppendRootCategory or AppendSubCategory call returns an
        /// enumerator that later AppendProperty calls use as their parent, so a category has to be
        /// created before any entry placed under it.
        /// </summary>
        private void DrivewayFieldSettingsForm_Load(object sender, System.EventArgs e)
        {
            #region Driveway Location Properties

            // Location group: city or township, reference intersection, reference distance,
            // milepoint, and a GPS sub-category.
            VisualHint.SmartPropertyGrid.PropertyEnumerator rootCategoryDL = this._DwayFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Driveway Location");

                // The entry is bound to _Settings through the property name string ShowCityTwp,
                // which the compiler does not check against DrivewayModuleSettings. Renaming that
                // property there needs the same change here. The label is the text the user sees,
                // and the empty last argument gives the entry no comment text.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showCityTwp = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDL, 0, "City/Twp", _Settings, "ShowCityTwp", "");
                    // Feel controls how the value is edited; the registered checkbox feel makes it
                    // editable as a checkbox.
                    showCityTwp.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    // Look controls how the value is drawn; PropertyCheckboxLook pairs with the
                    // checkbox feel set just above.
                    showCityTwp.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    // Replaces the value's displayed text with Visible and Hidden. Every entry in
                    // this method uses these two strings in the same order, so any change in
                    // wording must be repeated across all of them.
                    showCityTwp.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Reference Intersection binds to ShowReferenceIntersection, set up with the same
                // feel, look and labels as the entry above.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showRefIntersection = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDL, 0, "Reference Intersection", _Settings, "ShowReferenceIntersection", "");
                    showRefIntersection.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showRefIntersection.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showRefIntersection.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Reference Distance binds to ShowReferenceDistance.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showRefDistance = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDL, 0, "Reference Distance", _Settings, "ShowReferenceDistance", "");
                    showRefDistance.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showRefDistance.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showRefDistance.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Milepoint binds to ShowMilepoint and is the last direct entry in the location
                // group.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showMilepoint = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDL, 0, "Milepoint", _Settings, "ShowMilepoint", "");
                    showMilepoint.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showMilepoint.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showMilepoint.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // This is a sub-category, not a property. The returned enumerator only serves as
                // the parent for the GPS entry below and binds to no settings property, despite
                // its show prefix.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showGPS = this._DwayFieldSettingsSmartPropertyGrid.AppendSubCategory(rootCategoryDL, 0, "GPS");
                    // Appended under showGPS rather than rootCategoryDL, so it sits one level
                    // deeper; the extra indentation of these lines mirrors that nesting.
                    VisualHint.SmartPropertyGrid.PropertyEnumerator showGPSInformation = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(showGPS, 0, "GPS Information", _Settings, "ShowGPSInformation", "");
                        showGPSInformation.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                        showGPSInformation.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                        showGPSInformation.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            #endregion

            #region Driveway Identification Properties

            // Second root category. It holds the address, name, parcel and permit entries
            // directly, with no sub-categories.
            VisualHint.SmartPropertyGrid.PropertyEnumerator rootCategoryID = this._DwayFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Driveway Identification");

                // The label Address No. binds to ShowAddress. Label and property name differ here,
                // so search by the string, not the label, when editing.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showAddress = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryID, 0, "Address No.", _Settings, "ShowAddress", "");
                    showAddress.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showAddress.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showAddress.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Name binds to ShowName.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showName = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryID, 0, "Name", _Settings, "ShowName", "");
                    showName.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showName.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showName.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Parcel No. binds to ShowParcel.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showParcel = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryID, 0, "Parcel No.", _Settings, "ShowParcel", "");
                    showParcel.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showParcel.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showParcel.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Permit No. binds to ShowPermit and closes the identification group.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showPermit = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryID, 0, "Permit No.", _Settings, "ShowPermit", "");
                    showPermit.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showPermit.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showPermit.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            #endregion

            #region Driveway Specs Properties

            // Third and largest root category: eleven direct entries, followed by the
            // Miscellaneous and Culvert sub-categories.
            VisualHint.SmartPropertyGrid.PropertyEnumerator rootCategoryDS = this._DwayFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Driveway Specifications");

                // Surface Type, Surface Width and Surface Length bind to ShowSurfType,
                // ShowSurfWidth and ShowSurfLength.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showSurfType = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Surface Type", _Settings, "ShowSurfType", "");
                    showSurfType.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showSurfType.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showSurfType.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                VisualHint.SmartPropertyGrid.PropertyEnumerator showSurfWidth = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Surface Width", _Settings, "ShowSurfWidth", "");
                    showSurfWidth.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showSurfWidth.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showSurfWidth.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                VisualHint.SmartPropertyGrid.PropertyEnumerator showSurfLength = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Surface Length", _Settings, "ShowSurfLength", "");
                    showSurfLength.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showSurfLength.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showSurfLength.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Slope binds to ShowSlope.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showSlope = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Slope", _Settings, "ShowSlope", "");
                    showSlope.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showSlope.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showSlope.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Traffic Separator binds to the shortened name ShowTraffSep.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showTraffSep = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Traffic Separator", _Settings, "ShowTraffSep", "");
                    showTraffSep.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showTraffSep.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showTraffSep.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Left and right variants come in pairs, left first. Sight distance binds to
                // ShowSightDistL and ShowSightDistR.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showSightL = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Left Sight Distance", _Settings, "ShowSightDistL", "");
                    showSightL.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showSightL.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showSightL.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Right half of the sight-distance pair.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showSightR = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Right Sight Distance", _Settings, "ShowSightDistR", "");
                    showSightR.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showSightR.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showSightR.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Radius pair: ShowRadiusL, then ShowRadiusR below.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showRadiusL = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Left Radius", _Settings, "ShowRadiusL", "");
                    showRadiusL.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showRadiusL.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showRadiusL.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                VisualHint.SmartPropertyGrid.PropertyEnumerator showRadiusR = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Right Radius", _Settings, "ShowRadiusR", "");
                    showRadiusR.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showRadiusR.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showRadiusR.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Flare pair: ShowFlareL, then ShowFlareR below.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showFlareL = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Left Flare", _Settings, "ShowFlareL", "");
                    showFlareL.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showFlareL.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showFlareL.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                VisualHint.SmartPropertyGrid.PropertyEnumerator showFlareR = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(rootCategoryDS, 0, "Right Flare", _Settings, "ShowFlareR", "");
                    showFlareR.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                    showFlareR.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                    showFlareR.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Sub-category within the specifications group. Like GPS, it only acts as a parent
                // and binds to nothing.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showMisc = this._DwayFieldSettingsSmartPropertyGrid.AppendSubCategory(rootCategoryDS, 0, "Miscellaneous");
                    // Multi-unit binds to ShowMultiUnit. It and Memo below are the two entries
                    // appended under showMisc.
                    VisualHint.SmartPropertyGrid.PropertyEnumerator showMultiUnit = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(showMisc, 0, "Multi-unit", _Settings, "ShowMultiUnit", "");
                        showMultiUnit.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                        showMultiUnit.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                        showMultiUnit.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                    // Memo binds to ShowMemo.
                    VisualHint.SmartPropertyGrid.PropertyEnumerator showMemo = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(showMisc, 0, "Memo", _Settings, "ShowMemo", "");
                        showMemo.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                        showMemo.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                        showMemo.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Culvert sub-category, appended after Miscellaneous. All seven culvert entries
                // below are appended under showCulv.
                VisualHint.SmartPropertyGrid.PropertyEnumerator showCulv = this._DwayFieldSettingsSmartPropertyGrid.AppendSubCategory(rootCategoryDS, 0, "Culvert");
                    // Culvert Type binds to ShowCulvType.
                    VisualHint.SmartPropertyGrid.PropertyEnumerator showCulvType = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(showCulv, 0, "Culvert Type", _Settings, "ShowCulvType", "");
                        showCulvType.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                        showCulvType.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                        showCulvType.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                    // Entrance Structure binds to ShowEntranceStr, and Exit Structure below binds
                    // to ShowExitStr. These two lack the Culv prefix that the other culvert
                    // properties use.
                    VisualHint.SmartPropertyGrid.PropertyEnumerator showCulvEntranceStr = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(showCulv, 0, "Entrance Structure", _Settings, "ShowEntranceStr", "");
                        showCulvEntranceStr.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                        showCulvEntranceStr.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                        showCulvEntranceStr.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                    VisualHint.SmartPropertyGrid.PropertyEnumerator showCulvExitStr = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(showCulv, 0, "Exit Structure", _Settings, "ShowExitStr", "");
                        showCulvExitStr.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                        showCulvExitStr.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                        showCulvExitStr.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                    // Size and Length have generic labels. Their properties are ShowCulvSize and
                    // ShowCulvLength, which are separate from the surface length entry above.
                    VisualHint.SmartPropertyGrid.PropertyEnumerator showCulvSize = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(showCulv, 0, "Size", _Settings, "ShowCulvSize", "");
                        showCulvSize.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                        showCulvSize.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                        showCulvSize.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                    VisualHint.SmartPropertyGrid.PropertyEnumerator showCulvLength = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(showCulv, 0, "Length", _Settings, "ShowCulvLength", "");
                        showCulvLength.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                        showCulvLength.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                        showCulvLength.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                    // Hazard binds to ShowCulvHazard.
                    VisualHint.SmartPropertyGrid.PropertyEnumerator showCulvHazard = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(showCulv, 0, "Hazard", _Settings, "ShowCulvHazard", "");
                        showCulvHazard.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                        showCulvHazard.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                        showCulvHazard.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                    // Condition binds to the shortened name ShowCulvCond.
                    VisualHint.SmartPropertyGrid.PropertyEnumerator showCulvCondition = this._DwayFieldSettingsSmartPropertyGrid.AppendProperty(showCulv, 0, "Condition", _Settings, "ShowCulvCond", "");
                        showCulvCondition.Property.Feel = this._DwayFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                        showCulvCondition.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                        showCulvCondition.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

            #endregion

            // Called last, once every label is in the grid, so the label column is adjusted
            // against the full set of labels. The designer sets LabelColumnWidthRatio to 0.3
            // before this runs.
            this._DwayFieldSettingsSmartPropertyGrid.AdjustLabelColumn();
        } // End Form Load

        #endregion
    } // End Form
} // End Namespace
