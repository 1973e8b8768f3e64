using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using Font = System.Drawing.Font;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Form used for adding/editing surface type and treatment information.
    /// </summary>
    public partial class SurfaceTypeDefinitionEditForm : RSLDCBaseForm
    {
        #region Instance Data

        Road.OM.SurfaceSubtype _SurfaceSubtype = null;
        Road.OM.Treatment _Treatment = null;
        int _Action = 0;
        bool _IsRenteno;
        bool _Metric;
        bool _TenScale;
        SurfaceTypeDefinitionForm.TonToSqYdCalcData _TonData = null;

        /// <summary>The length of the curve list (as populated by the database).</summary>
        private const int CurveListMax = 200;
        /// <summary>The length of the treatment type list (as populated by the database).</summary>
        private const int TypeListMax = 5;
        /// <summary>The length of the rating (PASER, etc) list (as populated by the database).</summary>
        private const int RatingListMax = 10;
        /// <summary>The length of the RALLANEX class list (as populated by the database).</summary>
        private const int _rallanexClassListMax = 15;

        // Available Actions
        private const int ADD_SURFACESUBTYPE = 1;
        private const int EDIT_SURFACESUBTYPE = 2;
        private const int ADD_TREATMENT = 3;
        private const int EDIT_TREATMENT = 4;
        // Custom or Tag Values for controls in PropertyGrid
        private const int CALCTONTOSQYD = -100;

        #region Lookup List Variables

        /// <summary>A string of the names of curves.</summary>
        private String[] _curveNameList;
        /// <summary>A string of the ids of the curves corresponding to the names in <see cref="_curveNameList"/></summary>
        private int[] _curveIDList;
        /// <summary>An array of the yes and no options on a yes/no field.</summary>
        private String[] _yesnoList;
        /// <summary>A string of the treatment types.</summary>
        private String[] _treatmentTypeList;
        /// <summary>A string of the ids of the treatment types corresponding to the names in <see cref="_treatmentTypeList"/></summary>
        private int[] _treatmentTypeIDList;
        /// <summary>A string of the minimum ratings.</summary>
        private String[] _minTrigList;
        /// <summary>A string of the maximum ratings.</summary>
        private String[] _maxTrigList;
        /// <summary>A string of the reset ratings.</summary>
        private String[] _resetList;
        /// <summary>A string of the RALLANEX Classes.</summary>
        private String[] _rallanexClassList;
        /// <summary>A string of the ids of the RALLANEX classes corresponding to the names in <see cref="_rallanexClassList"/></summary>
        private int[] _rallanexClassIDList;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceTypeDefinitionEditForm"/> class for surface subtypes.
        /// </summary>
        /// <param name="metric">if set to <c>true</c> [metric].</param>
        /// <param name="isRenteno">if set to <c>true</c> [Renteno].</param>
        /// <param name="action">The Action to take upon accepting (add/edit).</param>
        private SurfaceTypeDefinitionEditForm(bool metric, bool isRenteno, int action)
        {
            InitializeComponent();
            this._Cancel.Image = Resources.cancel;
            this._Save.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.apply;
            _PropertyGrid.SetStyle(
                SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            this._Metric = metric;
            this._IsRenteno = isRenteno;
            this._Action = action;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceTypeDefinitionEditForm"/> class to edit a surface subtype.
        /// </summary>
        /// <param name="metric">if set to <c>true</c> [metric].</param>
        /// <param name="isRenteno">if set to <c>true</c> [Renteno].</param>
        /// <param name="action">The Action to take upon accepting (add/edit).</param>
        /// <param name="surf">The surf.</param>
        public SurfaceTypeDefinitionEditForm(bool metric, bool isRenteno, int action, OM.SurfaceSubtype surf) : this(
            metric, isRenteno, action)
        {
            _SurfaceSubtype = surf;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SurfaceTypeDefinitionEditForm"/> class to edit or add a treatment.
        /// </summary>
        /// <param name="metric">if set to <c>true</c> [metric].</param>
        /// <param name="isRenteno">if set to <c>true</c> [Renteno].</param>
        /// <param name="action">The Action to take upon accepting (add/edit).</param>
        /// <param name="treat">The treatment.</param>
        /// <param name="ton">The treatment ton to sq yard calc.</param>
        public SurfaceTypeDefinitionEditForm(bool metric, bool isRenteno, int action, 
            OM.Treatment treat, SurfaceTypeDefinitionForm.TonToSqYdCalcData ton) : 
            this(metric, isRenteno, action)
        {
            _Treatment = treat;
            _TonData = ton;
            // _Treatment must be set before SetTenScale, which reads its SurfTypeID to look up the
            // rating scale.
            SetTenScale();
        }

        #endregion
        #region Control Event Handling

        private void SurfaceTypeDefinitionEditForm_Load(object sender, EventArgs e)
        {
            try
            {
                switch (_Action)
                {
                    case ADD_SURFACESUBTYPE:
                        Text = "Add Surface Subtype";
                        PopulateSurfaceSubtype();
                        break;
                    case EDIT_SURFACESUBTYPE:
                        Text = "Edit Surface Subtype";
                        PopulateSurfaceSubtype();
                        break;
                    case ADD_TREATMENT:
                        Text = "Add Treatment";
                        PopulateTreatment();
                        break;
                    case EDIT_TREATMENT:
                        Text = "Edit Treatment";
                        PopulateTreatment();
                        break;
                    // An unknown action closes the dialog at once with Cancel, so callers must
                    // pass one of the four action constants.
                    default:
                        DialogResult = DialogResult.Cancel;
                        Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handles the Click event of the _Cancel control.
        /// Cancels the dialog.  Sets up DialogResult to Cancel.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handles the Click event of the _Save control.
        /// Tries to validate the data in the dialog if fails prompts the list of errors.
        /// On success calls the correct members based on the action being performed to actually
        /// add or edit the correct data.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _Save_Click(object sender, EventArgs e)
        {
            try
            {
                bool results = true;
                switch (_Action)
                {
                    case ADD_SURFACESUBTYPE:
                    case EDIT_SURFACESUBTYPE:
                        //
                        // Edit Surface Subtype
                        //
                        results = EditSurfSubtype();
                        // Save runs only after validation succeeds; on failure the dialog stays
                        // open with the user's edits.
                        if (results)
                            _SurfaceSubtype.Save();
                        break;
                    case ADD_TREATMENT:
                    case EDIT_TREATMENT:
                        //
                        // Edit Treatment
                        //
                        results = EditTreatment();
                        if (results)
                            _Treatment.Save();
                        break;
                }
                // results stays true for an unknown action, which closes the dialog as OK without
                // saving.
                if (results)
                {
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion
        #region PropertyGrid Event Handling

        /// <summary>
        /// Handles the PropertyChanged event in the _PropertyGrid control.
        /// Updates the treatment from the changed value and repopulates the grid.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="VisualHint.SmartPropertyGrid.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void _PropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Surface subtype properties are bound directly to _SurfaceSubtype and need no
                // copying back, so only treatment edits are handled.
                if (_Action != ADD_TREATMENT && _Action != EDIT_TREATMENT)
                    return;
                // Ids 0 and below are the root category (0) and the hyperlink row (CALCTONTOSQYD,
                // -100), which carry no value to copy back.
                if (e.PropertyEnum.Property.Id <= 0)
                    return;

                // The ids compared here come from the tag counter in PopulateTreatment, so adding,
                // removing or reordering properties there shifts which field each case handles.
                switch (e.PropertyEnum.Property.Id)
                {
                    // On a Renteno grid the RALLANEX classification is the eighth tag; the type name
                    // and code are resolved against the lookup lists loaded by the last rebuild.
                    case 8: // RALLANEX Class
                        if (e.PropertyEnum.Property.Value.DisplayString != null) //if select a value
                        {
                            int loc = -1;
                            do
                            {
                                loc++;
                                // Slots past the rows returned by the database stay null, so a
                                // class name not in the list is compared against null entries
                                // until the limit is reached.
                                if (_Treatment.RALLANEXClass == _rallanexClassList[loc])
                                    _Treatment.RALLANEXClassCode = _rallanexClassIDList[loc];
                            } while (_Treatment.RALLANEXClass != _rallanexClassList[loc] && loc < _rallanexClassListMax - 1);
                        }
                        // The grid is rebuilt after every handled change so the managed trigger
                        // properties show the values now held on _Treatment.
                        PopulateTreatment();
                        break;
                    case 2: // Min Trigger
                        // Min Trigger, Max Trigger and Reset are managed string properties not
                        // bound to _Treatment, so the chosen text is parsed back into the byte
                        // field here; a non-numeric or out-of-range string throws and is reported
                        // by the catch below.
                        _Treatment.MinTrig = byte.Parse(e.PropertyEnum.Property.Value.DisplayString);
                        PopulateTreatment();
                        break;
                    case 3: // Max Trigger
                        _Treatment.MaxTrig = byte.Parse(e.PropertyEnum.Property.Value.DisplayString);
                        PopulateTreatment();
                        break;
                    case 4: // Reset
                        _Treatment.Reset = byte.Parse(e.PropertyEnum.Property.Value.DisplayString);
                        PopulateTreatment();
                        break;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _PropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            // The Tag is converted with ToSafeString, so a property without a tag compares as not
            // matching.
            if (e.InPlaceCtrl is PropInPlaceButton &&
                e.PropertyEnum.Property.Tag.ToSafeString() == "Calc Detail")
            {
                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Calc";
            }
        }

        private void _PropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                if (_Action != ADD_TREATMENT && _Action != EDIT_TREATMENT)
                    return;

                if (e.PropertyEnum.Property.Id == CALCTONTOSQYD)
                {
                    // The calculator edits the same _Treatment instance in place; nothing is
                    // copied back after it closes.
                    using (TreatmentTonToSqYdCalcForm ctl =
                        new TreatmentTonToSqYdCalcForm(_Treatment, _TonData))
                    {
                        ctl.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _PropertyGrid_PropertySelected(object sender, PropertySelectedEventArgs e)
        {
            _PropertyGrid.AdjustComments(true);
        }

        #endregion

        #region Edit Methods

        /// <summary>
        /// Runs validation on the data in the dialog.  If it fails it prompts all the validation errors.
        /// </summary>
        /// <returns>True if validation runs successfully;otherwise False.</returns>
        private bool EditSurfSubtype()
        {
            try
            {
                bool rs = true;

                // Set up the curveID from the curve name
                int loc = -1;
                // Maps the selected curve name back to its id; with no match after CurveListMax
                // (200) slots, CurveID keeps the value it was loaded with.
                do
                {
                    loc++;
                    if (_SurfaceSubtype.Curve == _curveNameList[loc])
                        _SurfaceSubtype.CurveID = _curveIDList[loc];
                } while (_SurfaceSubtype.Curve != _curveNameList[loc] && loc < CurveListMax - 1);

                // Build the string of errors
                StringBuilder strBldr = new StringBuilder();
                if (_SurfaceSubtype.Description == "")
                {
                    rs = false;
                    strBldr.AppendLine("-- Surface Subtype Name is required.");
                }
                if (_SurfaceSubtype.Abbreviation == "")
                {
                    rs = false;
                    strBldr.AppendLine("-- Surface Subtype Abbreviation is required.");
                }
                if (_SurfaceSubtype.Curve == "")
                {
                    rs = false;
                    strBldr.AppendLine("-- Curve is required.");
                }
                // Duplicate names are checked only when adding; the count query returns an int,
                // which the cast requires.
                if (_Action == ADD_SURFACESUBTYPE &&
                    (int)Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo,
                         "Select count(*) from ROAD_zlk_SurfaceSubtype where Description = @Name",
                         "@Name",
                         _SurfaceSubtype.Description) > 0)
                {
                    rs = false;
                    strBldr.AppendLine("Surface subtype name already exists.");
                }

                // Prompt error message if validation occurs
                if (!rs)
                    MessageBox.Show(this, "Unable to add surface subtype:" +
                        Environment.NewLine + Environment.NewLine + strBldr.ToString(),
                        "Add Surface Subtype",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                return rs;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
                return false;
            }
        }

        /// <summary>
        /// Runs validation on the data in the dialog.  If it fails it prompts all the validation errors.
        /// </summary>
        /// <returns>True if validation runs successfully;otherwise False.</returns>
        private bool EditTreatment()
        {
            try
            {
                bool rs = true;

                // Set up the type code and RALLANEX class code from their names
                int loc = -1;
                do
                {
                    loc++;
                    if (_Treatment.Type == _treatmentTypeList[loc])
                        _Treatment.TypeCode = _treatmentTypeIDList[loc];
                } while (_Treatment.Type != _treatmentTypeList[loc] && loc < TypeListMax - 1);
                loc = -1;
                do
                {
                    loc++;
                    if (_Treatment.RALLANEXClass == _rallanexClassList[loc])
                        _Treatment.RALLANEXClassCode = _rallanexClassIDList[loc];
                } while (_Treatment.RALLANEXClass != _rallanexClassList[loc] && loc < _rallanexClassListMax - 1);

                // Build the string of errors
                StringBuilder strBldr = new StringBuilder();
                if (_Treatment.Name == "")
                {
                    rs = false;
                    strBldr.AppendLine("-- Treatment name is required.");
                }
                // The type list query skips code 0, so "None" and an empty string both count as no
                // selection.
                if (_Treatment.Type == "None" || _Treatment.Type == "")
                {
                    rs = false;
                    strBldr.AppendLine("-- Treatment type is required.");
                }
                // Each rating must lie in 1..RatingListMax, and the order rules below require
                // MinTrig <= MaxTrig <= Reset, for example 4, 6, 8.
                if (_Treatment.MaxTrig < 1 || _Treatment.MaxTrig > RatingListMax ||
                    _Treatment.MinTrig < 1 || _Treatment.MinTrig > RatingListMax ||
                    _Treatment.Reset < 1 || _Treatment.Reset > RatingListMax)
                {
                    rs = false;
                    strBldr.AppendLine("-- Min/Max Triggers and Reset value must be 1-10.");
                }
                if(_Treatment.MinTrig > _Treatment.MaxTrig )
                {
                    rs = false;
                    strBldr.AppendLine("-- Min Trigger cannot be greater than the Max Trigger.");
                }
                if (_Treatment.MaxTrig > _Treatment.Reset)
                {
                    rs = false;
                    strBldr.AppendLine("-- Max Trigger cannot be greater than the Reset value.");
                }
                // The cost must be above zero; a blank or zero surface cost fails here.
                if (_Treatment.Surface <= 0)
                {
                    rs = false;
                    strBldr.AppendLine("-- The Surface ($/Sq Yd) is required");
                }
                if (_IsRenteno)
                {
                    // For Renteno treatments, empty, "NS" and "Not Specified" all count as no
                    // RALLANEX class chosen.
                    if (_Treatment.RALLANEXClass == "" ||
                        _Treatment.RALLANEXClass == "NS" ||
                        _Treatment.RALLANEXClass == "Not Specified")
                    {
                        rs = false;
                        strBldr.AppendLine("-- RALLANEX Project Class is required");
                    }
                }
                if (_Action == ADD_TREATMENT &&
                    (int)Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "Select count(*) from ROAD_zlk_Treatment where Description = @Name",
                    "@Name",
                    _Treatment.Name) > 0)
                {
                    rs = false;
                    strBldr.AppendLine("-- Treatment name already exists.");
                }

                // Prompt error message if validation occurs
                if (!rs)
                    MessageBox.Show(this, "Unable to add/edit treatment:" + 
                        Environment.NewLine + Environment.NewLine + strBldr.ToString(),
                            "Add/Edit Treatment",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                return rs;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
                return false;
            }
        }

        #endregion 

        #region Populate PropertyGrid

        private void PopulateSurfaceSubtype()
        {
            if (_Action == ADD_SURFACESUBTYPE && _SurfaceSubtype == null)
            {
                _SurfaceSubtype = new OM.SurfaceSubtype();
            }

            _PropertyGrid.Clear();

            // The name property and the next property both use tag 1, because tag is read before
            // it is first post-incremented; the MIRE type always uses tag 0.
            int tag = 1;
            PropertyEnumerator root =
                _PropertyGrid.AppendRootCategory(0, "Surface Subtype Details");
            root.Property.Comment = "This section contains surface subtype information.";

            PropertyEnumerator subTypeProp = _PropertyGrid.AppendProperty(root, tag,
                "Surface Subtype", _SurfaceSubtype, "Description",
                "Surface subtype name [required].");
            subTypeProp.Property.Value.Validator = new PropertyValidatorStringLength(50);
            subTypeProp.Property.BackColor = 
                System.Drawing.Color.LightGoldenrodYellow;
            _PropertyGrid.AppendProperty(
                root, 0, "MIRE Surface Type", _SurfaceSubtype, "MireSurfaceType",
                "Model Inventory of Roadway Elements (MIRE) Surface Type");

            PropertyEnumerator abbrProp = _PropertyGrid.AppendProperty(root, tag++,
                "Abbreviation", _SurfaceSubtype, "Abbreviation",
                "Abbreviation of name [required].");
            abbrProp.Property.Value.Validator =
                new PropertyValidatorStringLength(6);
            abbrProp.Property.BackColor =
                System.Drawing.Color.LightGoldenrodYellow;
            _PropertyGrid.AppendProperty(root, tag++,
                "Road Width (ft)", _SurfaceSubtype, "DefaultRoadWidthString",
                "Width of road surface.").Property.Value.Validator =
                    new PropertyValidatorMinMaxEx(0M, 999.99M);
            _PropertyGrid.AppendProperty(root, tag++,
                "Left Shoulder Width (ft)", _SurfaceSubtype, "DefaultLeftShoulderWidthString",
                "Width of left shoulder.").Property.Value.Validator =
                    new PropertyValidatorMinMaxEx(0M, 999.99M);
            _PropertyGrid.AppendProperty(root, tag++,
                "Right Shoulder Width (ft)", _SurfaceSubtype, "DefaultRightShoulderWidthString",
                "Width of right shoulder.").Property.Value.Validator =
                    new PropertyValidatorMinMaxEx(0M, 999.99M);

            _curveNameList = new String[CurveListMax];
            _curveIDList = new int[CurveListMax];
            // The lookup arrays are recreated on each populate, so names from an earlier load
            // never remain; unused slots stay null and 0.
            LoadCurveList(_SurfaceSubtype.CurveID, ref _curveNameList, ref _curveIDList);
            PropertyEnumerator curveProp = _PropertyGrid.AppendProperty(root, tag++,
                "Curve", _SurfaceSubtype, "Curve",
                "Deterioration Curve assigned [required].",
                new PropertyValueDisplayedAsAttribute(_curveNameList));
            curveProp.Property.Feel = _PropertyGrid.GetRegisteredFeel("list");
            curveProp.Property.BackColor =
                System.Drawing.Color.LightGoldenrodYellow;
            _PropertyGrid.AdjustLabelColumn();
            _PropertyGrid.Refresh();
        }

        private void PopulateTreatment()
        {
            _PropertyGrid.Clear();

            // Tag values here match the case numbers in _PropertyGrid_PropertyChanged: name and
            // type share 1, Min Trigger is 2, Max Trigger 3, Reset 4; without Renteno the RALLANEX
            // row is not added and the life expectancy row takes tag 8 instead.
            int tag = 1;
            PropertyEnumerator root =
                _PropertyGrid.AppendRootCategory(0, "Treatment Details");
            root.Property.Comment = "This section contains treatment information.";

            PropertyEnumerator treatmentProp = _PropertyGrid.AppendProperty(root, tag,
                "Treatment", _Treatment, "Name", "Treatment name [required]");
            treatmentProp.Property.Value.Validator = new PropertyValidatorStringLength(50);
            treatmentProp.Property.BackColor = System.Drawing.Color.LightGoldenrodYellow;

            // The arrays are sized to TypeListMax (5); more rows from the query would overflow
            // them with an index error.
            _treatmentTypeList = new String[TypeListMax];
            _treatmentTypeIDList = new int[TypeListMax];
            LoadTreatmentTypeList(ref _treatmentTypeList, ref _treatmentTypeIDList);
            PropertyEnumerator typeProp = _PropertyGrid.AppendProperty(root, tag++,
                "Type", _Treatment, "Type",
                "The type of treatment [required]:" + Environment.NewLine +
                "RC - Reconstruction" + Environment.NewLine + "RH - Rehab" +
                Environment.NewLine + "PM - Preventive Maintenance" + Environment.NewLine +
                "SI - Structural Improvement" + Environment.NewLine +
                "CPM - Capital Preventive Maintenance",
                new PropertyValueDisplayedAsAttribute(_treatmentTypeList));
            typeProp.Property.Feel = _PropertyGrid.GetRegisteredFeel("list");
            typeProp.Property.BackColor = System.Drawing.Color.LightGoldenrodYellow;

            // Each rating list holds RatingListMax (10) slots; on the two-step scale only the
            // first 5 are filled (2, 4, 6, 8, 10) and the rest stay null.
            _minTrigList = new String[RatingListMax];
            // This may also clamp _Treatment.MinTrig into the range of the chosen scale before the
            // value is shown.
            LoadMinTriggerList(_TenScale, ref _minTrigList);
            PropertyEnumerator minTProp = _PropertyGrid.AppendManagedProperty(root, tag++,
                "Min Trigger", typeof(String), _Treatment.MinTrig.ToString(),
                "Minimum PASER rating that triggers this treatment.",
                new PropertyValueDisplayedAsAttribute(_minTrigList));
            minTProp.Property.Feel = _PropertyGrid.GetRegisteredFeel("list");

            _maxTrigList = new String[RatingListMax];
            LoadMaxTriggerList(_TenScale, ref _maxTrigList);
            PropertyEnumerator maxTProp = _PropertyGrid.AppendManagedProperty(root, tag++,
                "Max Trigger", typeof(String), _Treatment.MaxTrig.ToString(),
                "Maximum PASER rating that triggers this treatment.",
                new PropertyValueDisplayedAsAttribute(_maxTrigList));
            maxTProp.Property.Feel = _PropertyGrid.GetRegisteredFeel("list");

            _resetList = new String[RatingListMax];
            LoadResetList(_TenScale, ref _resetList);
            PropertyEnumerator resetProp = _PropertyGrid.AppendManagedProperty(root, tag++,
                "Reset", typeof(String), _Treatment.Reset.ToString(),
                "PASER rating restored once this treatment is applied.",
                new PropertyValueDisplayedAsAttribute(_resetList));
            resetProp.Property.Feel = _PropertyGrid.GetRegisteredFeel("list");

            PropertyEnumerator replaceProp = _PropertyGrid.AppendProperty(root, tag++,
                "New Surface", _Treatment, "Resurfacing",
                "Is result of this treatment a new surface?");
            replaceProp.Property.Value.ResetDisplayedValues(new String[] { "Yes", "No" });

            string units = " ($/Sq Yd)";
            if (_Metric) units = " ($/Sq Meter)";

            PropertyEnumerator surfProp = _PropertyGrid.AppendProperty(root, tag++,
                "Surface" + units, _Treatment, "SurfaceString",
                "Cost per square unit of this surface material [required].");
            surfProp.Property.Value.Validator = new PropertyValidatorMinMaxEx(0d, 999.999);
            surfProp.Property.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            _PropertyGrid.AppendProperty(root, tag++,
                "Shoulder" + units, _Treatment, "ShoulderString",
                "Cost per square unit of the shoulder material.").Property.Value.Validator =
                    new PropertyValidatorMinMaxEx(0d, 999.999);
            // The ton to square yard calculator is offered only for imperial units, since its
            // result is per square yard.
            if (!_Metric)
            {
                _PropertyGrid.AppendHyperLinkProperty(root, CALCTONTOSQYD,
                    "Ton to Sq.Yd. Calculation", "A quick calc you may find useful when values are in tons." +
                    Environment.NewLine + "Click the 'Ton to Sq. Yd. Calculation' link to show a dialog to perform the calculation.");
            }

            _rallanexClassList = new String[_rallanexClassListMax];
            _rallanexClassIDList = new int[_rallanexClassListMax];
            // The RALLANEX list is loaded even outside Renteno, because EditTreatment looks the class
            // up in these arrays in every case.
            LoadtamcClassList(ref _rallanexClassList, ref _rallanexClassIDList);

            if (_IsRenteno)
            {
                PropertyEnumerator rallanexClassProp = _PropertyGrid.AppendProperty(root, tag++,
                    "RALLANEX Project Classification", _Treatment, "RALLANEXClass",
                    "RALLANEX classification this treatment falls into [required].",
                    new PropertyValueDisplayedAsAttribute(_rallanexClassList));
                rallanexClassProp.Property.Feel = _PropertyGrid.GetRegisteredFeel("list");
                rallanexClassProp.Property.BackColor = System.Drawing.Color.LightGoldenrodYellow;
                _PropertyGrid.AppendProperty(root, tag++,
                    "RALLANEX Life Expectancy", _Treatment, "RALLANEXLifeExpectancyString",
                    "Estimated number of years the selected treatment is expected to last.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 100);
            }
            else
            {
                _PropertyGrid.AppendProperty(root, tag++,
                    "Life Expectancy", _Treatment, "RALLANEXLifeExpectancyString",
                    "Estimated number of years the selected treatment is expected to last.")
                    .Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 100);
            }

            _PropertyGrid.AdjustLabelColumn();
            _PropertyGrid.Refresh();
        }
        #endregion

        #region LookupLists

        /// <summary>
        /// Loads the curve list.
        /// </summary>
        /// <param name="curveID">The id of the curve to find.</param>
        /// <param name="curveNameList">Array of strings containing potential selectable curve names.</param>
        /// <param name="curveIDList">Array of ints containing the ids for the potential curve names.</param>
        private void LoadCurveList(int curveID, 
            ref string[] curveNameList,
            ref int[] curveIDList)
        {
            int[] ids = curveIDList;
            string[] names = curveNameList;
            DALBase.ExecuteDbTransaction(transaction =>
            {
                using (var table = Procs.GetDataTable(transaction, "ROAD_GetCurveListByPoints",
                    "@CurveID", curveID))
                {
                    int i = 0;
                    foreach (DataRow row in table.Rows)
                    {
                        // Rows fill the arrays in query order; more than CurveListMax (200) rows
                        // would overflow them with an index error.
                        ids[i] = Int32.Parse(row[0].ToString());
                        names[i] = row[1].ToString();
                        i++;
                    }
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        /// <summary>
        /// Loads the treatment type list.
        /// </summary>
        /// <param name="treatmentTypeList">Array of strings containing treatment types.</param>
        /// <param name="treatmentTypeIDList">Array containing the IDs for the treatment types.</param>
        private void LoadTreatmentTypeList(ref String[] treatmentTypeList, ref int[] treatmentTypeIDList)
        {
            int[] ids = treatmentTypeIDList;
            String[] names = treatmentTypeList;
            DALBase.ExecuteDbTransaction(transaction =>
            {
                // Code 0 is excluded from the query, so the list holds only real treatment types.
                using (var table = Inline.GetDataTable(transaction, "Select Code, Abbreviation as [Description] from zlkROAD_TreatmentType where Code > 0"))
                {
                    int i = 0;
                    foreach (DataRow row in table.Rows)
                    {
                        ids[i] = Int32.Parse(row[0].ToString());
                        names[i] = row[1].ToString();
                        i++;
                    }
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        /// <summary>
        /// Loads the min trigger.
        /// </summary>
        /// <param name="OneUp">if set to <c>true</c> [one up].</param>
        /// <param name="MinTrigList">The min trig list.</param>
        private void LoadMinTriggerList(bool OneUp, ref String[] MinTrigList)
        {
            try
            {
                int j = 0;

                if (OneUp)
                {
                    // load the list 1..10
                    for (j = 1; j <= RatingListMax; j++)
                        MinTrigList[j - 1] = j.ToString();

                    // Out-of-scale values are forced to the lowest entry so the list always shows
                    // a selectable value.
                    if (_Treatment.MinTrig < 1 || _Treatment.MinTrig > RatingListMax)
                        _Treatment.MinTrig = 1;
                }
                else
                {
                    // load the list 2, 4, ..., 10
                    int i = 0;
                    for (j = 2; j <= RatingListMax; j += 2)
                    {
                        MinTrigList[i] = j.ToString();
                        i++;
                    }

                    // On the two-step scale any value below 2 or above 10 becomes 2; odd values
                    // within range are kept.
                    if (_Treatment.MinTrig < 2 || _Treatment.MinTrig > RatingListMax)
                        _Treatment.MinTrig = 2;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Loads the max trigger.
        /// </summary>
        /// <param name="OneUp">if set to <c>true</c> [one up].</param>
        /// <param name="MaxTrigList">The max trig list.</param>
        private void LoadMaxTriggerList(bool OneUp, ref String[] MaxTrigList)
        {
            try
            {
                int j = 0;

                if (OneUp)
                {
                    // load the list 1..10
                    for (j = 1; j <= RatingListMax; j++)
                        MaxTrigList[j - 1] = j.ToString();

                    if (_Treatment.MaxTrig < 1 || _Treatment.MaxTrig > RatingListMax)
                        _Treatment.MaxTrig = 1;
                }
                else
                {
                    // load the list 2, 4, ..., 10
                    int i = 0;
                    for (j = 2; j <= RatingListMax; j += 2)
                    {
                        MaxTrigList[i] = j.ToString();
                        i++;
                    }

                    if (_Treatment.MaxTrig < 2 || _Treatment.MaxTrig > RatingListMax)
                        _Treatment.MaxTrig = 2;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Loads the reset list.
        /// </summary>
        /// <param name="OneUp">if set to <c>true</c> [one up].</param>
        /// <param name="ResetList">The reset list.</param>
        private void LoadResetList(bool OneUp, ref String[] ResetList)
        {
            try
            {
                int j = 0;

                if (OneUp)
                {
                    // load the list 1..10
                    for (j = 1; j <= RatingListMax; j++)
                        ResetList[j - 1] = j.ToString();

                    if (_Treatment.Reset < 1 || _Treatment.Reset > RatingListMax)
                        _Treatment.Reset = 1;
                }
                else
                {
                    // load the list 2, 4, ..., 10
                    int i = 0;
                    for (j = 2; j <= RatingListMax; j += 2)
                    {
                        ResetList[i] = j.ToString();
                        i++;
                    }

                    if (_Treatment.Reset < 2 || _Treatment.Reset > RatingListMax)
                        _Treatment.Reset = 2;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Loads the RALLANEX class list.
        /// </summary>
        /// <param name="rallanexClassList">Array of strings containing the list of possible RALLANEX classes.</param>
        /// <param name="rallanexClassIDList">Array of ints containing the ids of the possible possible RALLANEX classes.</param>
        private void LoadtamcClassList(ref String[] rallanexClassList, ref int[] rallanexClassIDList)
        {
            int[] ids = rallanexClassIDList;
            String[] names = rallanexClassList;
            DALBase.ExecuteDbTransaction(transaction =>
            {
                using (var table = Procs.GetDataTable(transaction, "ROAD_GetActiveRallanexClassList"))
                {
                    int i = 0;
                    foreach (DataRow row in table.Rows)
                    {
                        // More than _rallanexClassListMax (15) active classes would overflow these
                        // arrays with an index error.
                        ids[i] = Int32.Parse(row[0].ToString());
                        names[i] = row[1].ToString();
                        i++;
                    }
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        #endregion

        /// <summary>
        /// Sets the ten scale.
        /// </summary>
        private void SetTenScale()
        {
            // This runs from the treatment constructor, before the form loads, because
            // PopulateTreatment reads _TenScale to choose which rating lists to build.
            DALBase.ExecuteDbTransaction(transaction =>
            {
                byte bPaser = 5;

                // The scalar is cast straight to byte, so the Paser column must come back as a
                // byte-typed value; the initial 5 is always overwritten when the query succeeds.
                bPaser = (byte)Inline.GetScalar(transaction,
                    "SELECT Paser FROM dbo.zlkroad_surfacetype WHERE Code = @SurfaceType",
                    "@SurfaceType", _Treatment.SurfTypeID);
                // A surface type whose Paser value equals RatingListMax (10) uses the one-step
                // 1..10 rating lists; any other value selects the 2, 4, ..., 10 lists in the
                // trigger and reset loaders.
                _TenScale = (bPaser == RatingListMax);
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }
    }
}
