/*
 * Shows a dialog for adding or editing one visual or measured retroreflectivity assessment of a
 * SignRetro, laid out as rows in a property grid. The load type chooses the mode. Add modes fill
 * the grid with free-standing managed rows and defaults. Edit modes bind the rows straight to an
 * existing RetroVisual or RetroMeasurement after calling BeginEdit on it. Save checks the required
 * rows, then either commits the edit with EndEdit or inserts a row through a stored procedure and
 * builds the matching object from the returned ID, which callers read through the RetroVisual or
 * RetroMeasurement property. Cancel rolls edits back with CancelEdit, and measurement saves also
 * compute a pass/fail flag from the sign's minimum readings.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Sign
{
    internal partial class RetroAssessmentForm : RSLDCBaseForm
    {

        #region Private Members
        /// <summary>
        /// Holds the visual being edited, or, after a successful add, the visual built from the new
        /// database ID. It stays null in add mode until then, and that null is how SaveVisual tells
        /// add from edit.
        /// </summary>
        private RetroVisual _RetroVisual;
        /// <summary>
        /// Same role as _RetroVisual for measurements. Its null or non-null state also decides
        /// which colours SaveMeasurement uses when it checks the auxiliary rows.
        /// </summary>
        private RetroMeasurement _RetroMeasurement;
        /// <summary>
        /// Fixed at construction. Save and Cancel both switch on it to pick the record kind and to
        /// decide whether anything has to be rolled back.
        /// </summary>
        private RetroAssessmentFormLoad _FormType;
        /// <summary>
        /// Parent sign record. It supplies RetroID for inserts, and the colours, sizes and sheeting
        /// types used for row labels, validation and the pass/fail test.
        /// </summary>
        private SignRetro _Retro;
        /// <summary>
        /// Upper bound given to every reading validator, so each reading row accepts values from 0
        /// to 10000.
        /// </summary>
        private const short HighRange = 10000;
        #endregion


        //Fields
        private enum MeasurementFields
        {
            /// <summary>
            /// Each value, cast to short, is the grid property ID of one measurement row. The same
            /// ID is used when the row is appended and when SaveMeasurement looks it up. All the
            /// values are negative, so none matches the root category's ID of 0. IsFailed is never
            /// appended as a row.
            /// </summary>
            Date = -1,
            BackgroundReading = -2,
            LegendReading = -3,
            Instrument = -4,
            Memo = -5,
            Aux1Reading = -6,
            Aux2Reading = -7,
            IsFailed = -8
        }
        private enum VisualFields
        {
            /// <summary>
            /// Row IDs for the visual grid, used the same way as MeasurementFields. ProcedureType
            /// is -8 but is appended second, so the on-screen order comes from the Populate
            /// methods, not from these numbers.
            /// </summary>
            Date = -1,
            Condition = -2,
            Inspectors = -3,
            SixtyYearsPlus = -4,
            Vehicle = -5,
            HeadlightsChecked = -6,
            Memo = -7,
            ProcedureType = -8
        }


        // Constructors
        #region Constructors - Initial

        public RetroAssessmentForm(RetroAssessmentFormLoad eFormType, SignRetro retro)
        {
            // Initialize Form Components into the UI
            this.InitializeComponent();

            // Format Controls
            this._CancelButton.Image = Shared.Properties.Resources.cancel;
            this._SaveButton.Image = Shared.Properties.Resources.accept;
            // The style is set while the grid is still empty; the Populate calls that follow add
            // every row.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            // Capture
            this._FormType = eFormType;
            // Both fields must be set before the switch, because the Populate methods read _Retro
            // for labels and read-only rules.
            this._Retro = retro;

            // Load depends on eFormType
            switch (eFormType)
            {
                // Only the add modes match here. For the edit modes no case matches, and the
                // chaining constructor fills the grid after storing the object, so the grid is
                // built exactly once for every load type handled.
                case RetroAssessmentFormLoad.VisualAdd:
                    this.PopulateVisualDataNew();
                    break;
                case RetroAssessmentFormLoad.MeasurementAdd:
                    this.PopulateMeasurementDataNew();
                    break;

            }

        }

        // Constructors
        public RetroAssessmentForm(RetroAssessmentFormLoad eFormType, SignRetro retro,
                object assessment)
            : this(eFormType, retro)
        {
            // Load depends on eFormType
            switch (eFormType)
            {
                // By this point the this(...) call has run, so _FormType and _Retro are set and
                // the grid is still empty for the edit types. The cast throws InvalidCastException
                // if the object does not match the load type.
                case RetroAssessmentFormLoad.VisualEdit:
                    this._RetroVisual = (RetroVisual)assessment;
                    // BeginEdit comes before the rows are bound to the object. It is paired with
                    // CancelEdit in the Cancel handler and EndEdit in SaveVisual, which bracket
                    // the changes the bound rows write into the object.
                    this._RetroVisual.BeginEdit();
                    this.PopulateVisualDataExisting();
                    break;

                case RetroAssessmentFormLoad.MeasurementEdit:
                    this._RetroMeasurement = (RetroMeasurement)assessment;
                    // Same bracketing as the visual case: EndEdit happens in SaveMeasurement,
                    // CancelEdit in the Cancel handler.
                    this._RetroMeasurement.BeginEdit();
                    this.PopulateMeasurementDataExisting();

                    break;
            }

        }

        #endregion


        // Properties
        #region External Access

        public RetroVisual RetroVisual
        {
            // Callers read the saved visual here after the dialog closes with OK. In add mode this
            // is the object created from the new ID.
            get
            {
                return this._RetroVisual;
            }
            set
            {
                if (object.ReferenceEquals(this._RetroVisual, value) != true) // Reference Comparison
                {
                    this._RetroVisual = value;
                }
            }
        }

        /// <summary>
        /// Measurement counterpart of RetroVisual. After an add it returns the object built from
        /// the inserted values, or null if no positive ID came back.
        /// </summary>
        public RetroMeasurement RetroMeasurement
        {
            get
            {
                return this._RetroMeasurement;
            }
            set
            {
                if (object.ReferenceEquals(this._RetroMeasurement, value) != true) // Reference Comparison
                {
                    this._RetroMeasurement = value;
                }
            }
        }

        #endregion


        //Event Handlers
        #region Events

        private void _SaveButton_Click(object sender, System.EventArgs e)
        {
            // The Save button has no DialogResult in the designer, so the form stays open when a
            // save method returns early after a warning. Each save method sets OK and closes the
            // form itself only on success.
            switch (this._FormType)
            {
                case RetroAssessmentFormLoad.VisualAdd:
                case RetroAssessmentFormLoad.VisualEdit:
                    this.SaveVisual();
                    break;

                case RetroAssessmentFormLoad.MeasurementAdd:
                case RetroAssessmentFormLoad.MeasurementEdit:
                    this.SaveMeasurement();
                    break;
            }
        }

        private void _CancelButton_Click(object sender, System.EventArgs e)
        {
            // Edit modes roll back whatever the bound rows already wrote into the object. Add
            // modes have nothing to undo, because managed rows keep their own values and no object
            // exists yet.
            if (this._FormType == RetroAssessmentFormLoad.VisualEdit)
            {
                this._RetroVisual.CancelEdit();
            }
            else if (this._FormType == RetroAssessmentFormLoad.MeasurementEdit)
            {
                this._RetroMeasurement.CancelEdit();
            }
            // Set explicitly as well as through the button's designer DialogResult, so the result
            // is Cancel even when Close is reached from this handler.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion


        // Data Handlers

        #region Retro Visual Form Load and Saving

        private void PopulateVisualDataExisting()
        {
            // AppendProperty binds each row to the named property of _RetroVisual. The row shows
            // the stored value and writes edits back into the object, so each string must match a
            // property name on RetroVisual.
            this.Text = "Edit Visual Assessment";

            PropertyEnumerator pInfo = _SmartPropertyGrid.AppendRootCategory(
                    (short)0, "Visual Assessment Information");

            _SmartPropertyGrid.AppendProperty(pInfo, (short)VisualFields.Date,
                "Date", _RetroVisual, "Date", "");
            _SmartPropertyGrid.AppendProperty(pInfo, (short)VisualFields.ProcedureType,
                "Procedure Type", _RetroVisual, "ProcedureType", "");
            _SmartPropertyGrid.AppendProperty(pInfo, (short)VisualFields.Condition,
                "Condition", _RetroVisual, "Condition", "");
            _SmartPropertyGrid.AppendProperty(pInfo, (short)VisualFields.Inspectors,
                "Inspectors", _RetroVisual, "Inspectors", "");

            // The two bool rows get a checkbox feel and look, with their displayed values reset to
            // Yes and No.
            PropertyEnumerator newProp = _SmartPropertyGrid.AppendProperty(pInfo,
                (short)VisualFields.SixtyYearsPlus, "60+ Years Old", _RetroVisual,
                "SixtyYearsPlus", "");
            newProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
            newProp.Property.Value.Look = new PropertyCheckboxLook();
            newProp.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });

            _SmartPropertyGrid.AppendProperty(pInfo, (short)VisualFields.Vehicle,
                "Vehicle", _RetroVisual, "Vehicle", "");
            newProp = _SmartPropertyGrid.AppendProperty(pInfo,
                (short)VisualFields.HeadlightsChecked, "HeadLights Checked", _RetroVisual,
                "HeadlightsChecked", "");
            newProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
            newProp.Property.Value.Look = new PropertyCheckboxLook();
            newProp.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });

            // Notes - Multi-Line Edit Look
            newProp = _SmartPropertyGrid.AppendProperty(pInfo, (short)VisualFields.Memo,
                "Memo", _RetroVisual, "Memo", "",
                new System.Attribute[] {
                new EditorAttribute(typeof(TextBoxEditor),
                    typeof(System.Drawing.Design.UITypeEditor))
            });
            // The Memo row is created with the TextBoxEditor attribute and is then given a
            // multiline look three rows high.
            newProp.Property.Look = new PropertyMultilineEditLook();
            newProp.Property.HeightMultiplier = 3;

            // Expanding and sizing the label column run last, once every row has been appended.
            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();

        }


        private void PopulateVisualDataNew()
        {
            this.Text = "Add Visual Assessment";

            PropertyEnumerator pInfo = _SmartPropertyGrid.AppendRootCategory(
                (short)0, "Visual Assessment Information");

            // Managed rows keep their own values, starting from these defaults. Nothing reaches an
            // object until SaveVisual reads the values back by ID.
            _SmartPropertyGrid.AppendManagedProperty(pInfo, (short)VisualFields.Date,
                "Date", typeof(DateTime), DateTime.Today, "");

            // NotSet and the Unknown condition below are starting values that SaveVisual rejects.
            // The user must pick a real procedure type and condition before the dialog can close
            // with OK.
            _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)VisualFields.ProcedureType, "Procedure Type",
                typeof(RetroVisualProcedureType), RetroVisualProcedureType.NotSet, "");

            _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)VisualFields.Condition, "Condition",
                typeof(RetroCondition), RetroCondition.Unknown, "");

            // Text rows start as empty strings, and that is what SaveVisual reads back if the user
            // leaves them untouched.
            _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)VisualFields.Inspectors, "Inspectors",
                typeof(string), "", "");

            PropertyEnumerator newProp = _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)VisualFields.SixtyYearsPlus, "60+ Years Old", typeof(bool),
                false, "");
            // Gives the same checkbox treatment as the edit layout, so both modes show bool rows
            // alike.
            newProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
            newProp.Property.Value.Look = new PropertyCheckboxLook();
            newProp.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });

            _SmartPropertyGrid.AppendManagedProperty(pInfo, (short)VisualFields.Vehicle,
                "Vehicle", typeof(string), "", "");

            newProp = _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)VisualFields.HeadlightsChecked, "HeadLts Checked", typeof(bool),
                false, "");
            newProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
            newProp.Property.Value.Look = new PropertyCheckboxLook();
            newProp.Property.Value.ResetDisplayedValues(new string[] { "Yes", "No" });

            // Notes
            newProp = _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)VisualFields.Memo, "Memo", typeof(string), "", "",
                new System.Attribute[] {
                new EditorAttribute(typeof(TextBoxEditor),
                    typeof(System.Drawing.Design.UITypeEditor))
            });

            // Same multiline Memo set-up as the edit layout.
            newProp.Property.Look = new PropertyMultilineEditLook();
            newProp.Property.HeightMultiplier = 3;

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void SaveVisual()
        {
            // Validation runs in both add and edit mode. In edit mode the Condition row is bound
            // to _RetroVisual, so GetValue returns the object's current value. The cast assumes
            // the row holds a RetroCondition.
            RetroCondition condition = (RetroCondition)
               _SmartPropertyGrid.FindProperty((short)VisualFields.Condition).Property.Value.
               GetValue();

            if (condition == RetroCondition.Unknown)
            {
                MessageBox.Show(this, "Please choose a Condition.", "Choose Condition",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Checked after Condition, so a form missing both values warns about Condition first.
            RetroVisualProcedureType procedure = (RetroVisualProcedureType)_SmartPropertyGrid
                .FindProperty((short)VisualFields.ProcedureType).Property.Value.GetValue();
            if (procedure == RetroVisualProcedureType.NotSet)
            {
                MessageBox.Show(this, "Please choose a Procedure Type.",
                    "Choose Procedure Type", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // A non-null _RetroVisual means edit mode. The bound rows have already changed the
            // object, so EndEdit is the only step and no database call is made.
            if (_RetroVisual != null)
            {
                this._RetroVisual.EndEdit();
            }
            else
            {
                // Add mode: every field is read back from its managed row by ID before the
                // connection opens, and newID stays 0 unless the procedure returns a key.
                int newID = 0;
                DateTime date = (DateTime)_SmartPropertyGrid
                    .FindProperty((short)VisualFields.Date).Property.Value.GetValue();
                bool headlightsChecked = (bool)_SmartPropertyGrid
                    .FindProperty((short)VisualFields.HeadlightsChecked).Property.Value.
                    GetValue();
                string inspector = (string)_SmartPropertyGrid
                    .FindProperty((short)VisualFields.Inspectors).Property.Value.GetValue();
                string memo = (string)_SmartPropertyGrid
                    .FindProperty((short)VisualFields.Memo).Property.Value.GetValue();
                bool sixtyPlusYears = (bool)_SmartPropertyGrid
                    .FindProperty((short)VisualFields.SixtyYearsPlus).Property.Value.
                    GetValue();
                string vehicle = (string)_SmartPropertyGrid
                    .FindProperty((short)VisualFields.Vehicle).Property.Value.GetValue();

                // The connection string comes from the global user's connection info, cast to the
                // SQL Server type. The using blocks dispose the connection and command even if the
                // insert throws.
                using (SqlConnection conn =
                    new SqlConnection(((SqlServerConnectionInfo)Core.CoreUtils.GlobalUserInfo.ConnectionInfo)
                        .ADONETConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "SIGN_InsertRetroVisual";
                        // The parameters are typed to match the stored procedure. The enum values
                        // for procedure type and condition are passed as parameter values into
                        // TinyInt columns.
                        cmd.Parameters.Add("@RetroID", SqlDbType.Int).Value = this._Retro.RetroID;
                        cmd.Parameters.Add("@ProcedureType", SqlDbType.TinyInt).Value = procedure;

                        cmd.Parameters.Add("@Date", SqlDbType.SmallDateTime).Value = date;
                        cmd.Parameters.Add("@Condition", SqlDbType.TinyInt).Value = condition;
                        cmd.Parameters.Add("@Inspectors", SqlDbType.VarChar, 50).Value =
                            inspector;
                        cmd.Parameters.Add("@SixtyYearsPlus", SqlDbType.Bit).Value =
                            sixtyPlusYears;
                        cmd.Parameters.Add("@Vehicle", SqlDbType.VarChar, 50).Value = vehicle;
                        cmd.Parameters.Add("@HeadlightsChecked", SqlDbType.Bit).Value =
                            headlightsChecked;
                        cmd.Parameters.Add("@Memo", SqlDbType.Text).Value = memo;

                        // The procedure returns the new row's key through this output parameter.
                        // It is read after ExecuteNonQuery and parsed from its string form.
                        SqlParameter idParameter = new SqlParameter("@ID", SqlDbType.Int);
                        idParameter.Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(idParameter);
                        cmd.ExecuteNonQuery();

                        newID = Int32.Parse(cmd.Parameters["@ID"].Value.ToString());
                    }

                    conn.Close();

                    // The in-memory object is built only for a positive ID, from the same values
                    // just inserted. Otherwise _RetroVisual stays null while the dialog still
                    // closes with OK.
                    if (newID > 0)
                    {
                        _RetroVisual = new RetroVisual(newID, this._Retro.RetroID, procedure,
                            date, condition, inspector, sixtyPlusYears, vehicle,
                            headlightsChecked, memo);
                    }
                }

            }
            // Shared by both paths, and reached only after both checks have passed.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion


        #region Retro Meausrement Form Loading and Saving

        //Determines measurement "fail" status using the std, bold, and sheeting type flags of the SignRetro.  
        //Note: This method does not currently take into account the custom retro reflectivity flag since this
        //flag was created for a very specific circumstance (custom signs that have poor reflectivity
        //but won't pass for measurement).
        private bool IsMeasurementFailed(short backgroundReading, short legendReading, short aux1Reading, short aux2Reading)
        {
            // Starts as not failed. Every branch below overwrites it with the negation of
            // PassedRetroTest.
            bool isFailed = false;
            short tempMinRetro, tempMinDay, tempMinNight, iColorIndex;
            bool tempBold;

            // A sign counts as bold if its flag is set. When the flag is false,
            // RetroUtils.IsBoldSign decides from the MUTCD code and the size, which are narrowed
            // to short for that call.
            tempBold = _Retro.BoldSymbol;
            if (!tempBold)
            {
                tempBold = RetroUtils.IsBoldSign(_Retro.MUTCDCode, (short)_Retro.Width,
                    (short)_Retro.Height, (short)_Retro.WidthUnit);
            }

            // RetroMins returns the minimum retro, day and night values for this sign's sheeting
            // types and colours, plus iColorIndex. The -1 values of iColorIndex and tempMinNight
            // pick the branch below.
            RetroUtils.RetroMins(tempBold, (short)_Retro.BackgroundRetroType.ID,
                (short)_Retro.LegendRetroType.ID, (byte)_Retro.BackgroundColor,
                (byte)_Retro.LegendColor, false, (byte)_Retro.AuxColor1,
                (byte)_Retro.AuxColor2,
                out tempMinRetro, out tempMinDay, out tempMinNight, out iColorIndex);

            // The branches go from the widest PassedRetroTest overload to the narrowest. With
            // iColorIndex set, both auxiliary readings are passed. Otherwise, with a night
            // minimum, only aux1Reading is passed. Otherwise only background and legend are
            // tested. Example: iColorIndex -1 and tempMinNight 50 take the middle branch, so
            // aux2Reading is not used.
            if (iColorIndex != -1)
            {
                // The auxiliary colours are cast to byte and then widened to short to match this
                // overload's parameter types.
                isFailed = RetroUtils.PassedRetroTest(tempMinRetro, tempMinDay,
                    backgroundReading, legendReading, (byte)_Retro.BackgroundColor,
                    (byte)_Retro.LegendColor, tempMinNight, aux1Reading,
                    (short)(byte)_Retro.AuxColor1, iColorIndex, aux2Reading,
                    (short)(byte)_Retro.AuxColor2) == false;
            }
            else if (tempMinNight != -1)
            {
                isFailed = RetroUtils.PassedRetroTest(tempMinRetro, tempMinDay,
                    backgroundReading, legendReading, (byte)_Retro.BackgroundColor,
                    (byte)_Retro.LegendColor, tempMinNight, aux1Reading,
                    (short)(byte)_Retro.AuxColor1) == false;
            }
            else
            {
                isFailed = RetroUtils.PassedRetroTest(tempMinRetro, tempMinDay,
                    backgroundReading, legendReading, (byte)_Retro.BackgroundColor,
                    (byte)_Retro.LegendColor) == false;
            }

            return isFailed;
        }


        private void PopulateMeasurementDataNew()
        {
            // Labels in this method take their colour names from _Retro, since no measurement
            // exists yet.
            this.Text = "Add Measurement Assessment";

            PropertyEnumerator pInfo = _SmartPropertyGrid.AppendRootCategory((short)0,
                    "Measurement Assessment Information");
            // Each reading label carries the colour enum's name in parentheses, so the user sees
            // which colour each reading is for.
            PropertyEnumerator newProp = _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)MeasurementFields.Date, "Date", typeof(DateTime),
                DateTime.Today, "");
            newProp = _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)MeasurementFields.BackgroundReading, "Background Reading (" +
                    _Retro.BackgroundColor + ")",
                typeof(short), (short)0, "");
            // The validator limits input to the range 0 to HighRange.
            newProp.Property.Value.Validator = new PropertyValidatorMinMax(
                (short)0, HighRange);
            // The background row is always appended, so SaveMeasurement can always look it up. It
            // is read-only when the sign has no usable background colour, and it then keeps its 0
            // default.
            if (_Retro.BackgroundColor == BackgroundColor.None ||
                _Retro.BackgroundColor == BackgroundColor.Unknown)
            {
                newProp.SetPropertyReadOnly();
            }

            newProp = _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)MeasurementFields.LegendReading,
                "Legend Reading (" + _Retro.LegendColor + ")",
                typeof(short), (short)0, "");
            newProp.Property.Value.Validator = new PropertyValidatorMinMax(
                (short)0, HighRange);
            if (_Retro.LegendColor == LegendColor.None ||
                _Retro.LegendColor == LegendColor.Unknown)
            {
                newProp.SetPropertyReadOnly();
            }

            // Auxiliary rows are appended only when the sign has that colour. SaveMeasurement
            // reads them under the same condition in add mode, so FindProperty is asked only for
            // rows that were appended.
            if (this._Retro.AuxColor1 != LegendColor.None &&
                this._Retro.AuxColor1 != LegendColor.Unknown)
            {
                newProp = _SmartPropertyGrid.AppendManagedProperty(pInfo,
                    (short)MeasurementFields.Aux1Reading,
                    "Auxiliary Color 1 Reading (" + this._Retro.AuxColor1 + ")",
                    typeof(short), (short)0, "");
                newProp.Property.Value.Validator = new PropertyValidatorMinMax(
                    (short)0, HighRange);
            }

            if (this._Retro.AuxColor2 != LegendColor.None &&
                this._Retro.AuxColor2 != LegendColor.Unknown)
            {
                newProp = _SmartPropertyGrid.AppendManagedProperty(pInfo,
                    (short)MeasurementFields.Aux2Reading,
                    "Auxiliary Color 2 Reading (" + this._Retro.AuxColor2 + ")",
                    typeof(short), (short)0, "");
                newProp.Property.Value.Validator = new PropertyValidatorMinMax(
                    (short)0, HighRange);
            }

            // Instrument is free text with no validator, and SaveMeasurement never checks it.
            _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)MeasurementFields.Instrument, "Instrument", typeof(string), "", "");

            // Multi-Line Memo
            newProp = _SmartPropertyGrid.AppendManagedProperty(pInfo,
                (short)MeasurementFields.Memo, "Memo", typeof(string), "", "",
                new System.Attribute[] {
                    new EditorAttribute(typeof(TextBoxEditor),
                        typeof(System.Drawing.Design.UITypeEditor))
                });
            newProp.Property.Look = new PropertyMultilineEditLook();
            newProp.Property.HeightMultiplier = 3;

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Labels and row visibility here follow the colours stored on the measurement, while
        /// SaveMeasurement's checks follow the colours on _Retro, except the auxiliary checks,
        /// which follow the measurement's colours.
        /// </summary>
        private void PopulateMeasurementDataExisting()
        {
            // The rows are bound to _RetroMeasurement, so readings typed here land directly in the
            // object. SaveMeasurement then only validates them, recomputes IsFailed and calls
            // EndEdit.
            this.Text = "Edit Measurement Assessment";

            PropertyEnumerator pInfo = _SmartPropertyGrid.AppendRootCategory(
                (short)0, "Measurement Assessment Information");
            PropertyEnumerator newProp = _SmartPropertyGrid.AppendProperty(pInfo,
                (short)MeasurementFields.Date, "Date", this._RetroMeasurement, "Date", "");

            newProp = _SmartPropertyGrid.AppendProperty(pInfo,
                (short)MeasurementFields.BackgroundReading,
                "Background Reading (" + _RetroMeasurement.BackgroundColor + ")",
                this._RetroMeasurement, "BackgroundReading", "");
            newProp.Property.Value.Validator = new PropertyValidatorMinMax(
                (short)0, HighRange);
            // Same read-only rule as the add layout, but it tests the colour stored on the
            // measurement.
            if (_RetroMeasurement.BackgroundColor == BackgroundColor.None ||
                _RetroMeasurement.BackgroundColor == BackgroundColor.Unknown)
            {
                newProp.SetPropertyReadOnly();
            }

            newProp = _SmartPropertyGrid.AppendProperty(pInfo,
                (short)MeasurementFields.LegendReading,
                "Legend Reading (" + _RetroMeasurement.LegendColor + ")",
                this._RetroMeasurement, "LegendReading", "");
            newProp.Property.Value.Validator = new PropertyValidatorMinMax(
                (short)0, HighRange);
            if (_RetroMeasurement.LegendColor == LegendColor.None ||
                _RetroMeasurement.LegendColor == LegendColor.Unknown)
            {
                newProp.SetPropertyReadOnly();
            }

            // Auxiliary rows exist only for the measurement's own auxiliary colours. In edit mode
            // SaveMeasurement takes its auxiliary colours from _RetroMeasurement for the same
            // reason.
            if (this._RetroMeasurement.AuxColor1 != LegendColor.None &&
                this._RetroMeasurement.AuxColor1 != LegendColor.Unknown)
            {
                newProp = _SmartPropertyGrid.AppendProperty(pInfo,
                    (short)MeasurementFields.Aux1Reading,
                        "Auxiliary Color 1 Reading (" + this._RetroMeasurement.AuxColor1 +
                            ")"
                    , this._RetroMeasurement, "Aux1Reading", "");
                newProp.Property.Value.Validator = new PropertyValidatorMinMax(
                    (short)0, HighRange);
            }

            if (this._RetroMeasurement.AuxColor2 != LegendColor.None &&
                this._RetroMeasurement.AuxColor2 != LegendColor.Unknown)
            {
                newProp = _SmartPropertyGrid.AppendProperty(pInfo,
                    (short)MeasurementFields.Aux2Reading,
                        "Auxiliary Color 2 Reading (" + this._RetroMeasurement.AuxColor2 +
                            ")"
                    , this._RetroMeasurement, "Aux2Reading", "");
                newProp.Property.Value.Validator = new PropertyValidatorMinMax(
                    (short)0, HighRange);
            }

            newProp = _SmartPropertyGrid.AppendProperty(pInfo,
                (short)MeasurementFields.Instrument, "Instrument",
                    this._RetroMeasurement, "Instrument", "");

            newProp = _SmartPropertyGrid.AppendProperty(pInfo,
                (short)MeasurementFields.Memo, "Memo", this._RetroMeasurement,
                "Memo", "",
                new System.Attribute[] {
                    new EditorAttribute(typeof(TextBoxEditor),
                        typeof(System.Drawing.Design.UITypeEditor))
                });
            newProp.Property.Look = new PropertyMultilineEditLook();
            newProp.Property.HeightMultiplier = 3;

            _SmartPropertyGrid.ExpandAllProperties(true);
            _SmartPropertyGrid.AdjustLabelColumn();
        }


        private void SaveMeasurement()
        {
            // Readings default to 0 and stay 0 for any colour skipped below. An unused colour
            // therefore reaches both the pass/fail test and the insert as 0.
            String errorMsg = "";
            short backgroundReading = (short)0;
            short legendReading = (short)0;
            short aux1Reading = (short)0;
            short aux2Reading = (short)0;

            // The background row always exists, so it is read before the colour check. Its value
            // is checked only when the sign has a background colour.
            backgroundReading = (short)_SmartPropertyGrid.FindProperty(
                (short)MeasurementFields.BackgroundReading).Property.Value.GetValue();
            if (this._Retro.BackgroundColor != BackgroundColor.None &&
                this._Retro.BackgroundColor != BackgroundColor.Unknown &&
                backgroundReading < 1)
            {
                // Example: 0 means the default was left and gets "Please enter"; -5 gets the
                // positive-value message. The return keeps the dialog open.
                if (backgroundReading == 0)
                {
                    errorMsg = "Please enter a Background Reading.";
                }
                else
                {
                    errorMsg = "Please enter a positive value for Background Reading.";
                }
                MessageBox.Show(this, errorMsg, "Enter Background Reading",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The legend row is read only when the sign's legend colour is set. Otherwise
            // legendReading stays 0.
            if (this._Retro.LegendColor != LegendColor.None &&
                this._Retro.LegendColor != LegendColor.Unknown)
            {
                legendReading = (short)_SmartPropertyGrid.FindProperty(
                    (short)MeasurementFields.LegendReading).Property.Value.GetValue();
                if (legendReading < 1)
                {
                    if (legendReading == 0)
                    {
                        errorMsg = "Please enter a Legend Reading.";
                    }
                    else
                    {
                        errorMsg = "Please enter a positive value for Legend Reading.";
                    }
                    MessageBox.Show(this, errorMsg, "Enter Legend Reading",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // The colour source that decided whether the Aux1 row was appended also decides
            // whether it is read: the measurement's colours when editing, the sign's colours when
            // adding.
            if ((_RetroMeasurement != null ? _RetroMeasurement.AuxColor1 : this._Retro.AuxColor1) != LegendColor.None &&
                (_RetroMeasurement != null ? _RetroMeasurement.AuxColor1 : this._Retro.AuxColor1) != LegendColor.Unknown)
            {
                aux1Reading = (short)_SmartPropertyGrid.FindProperty(
                    (short)MeasurementFields.Aux1Reading).Property.Value.GetValue();
                if (aux1Reading < 1)
                {
                    if (aux1Reading == 0)
                    {
                        errorMsg = "Please enter the Auxiliary Color 1 (" +
                            this._Retro.AuxColor1 + ") Reading.";
                    }
                    else
                    {
                        errorMsg = "Please enter a positive value for the Auxiliary" +
                            " Color 1 (" + this._Retro.AuxColor1 + ") Reading.";
                    }
                    MessageBox.Show(this, errorMsg, "Enter Reading",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Same rule for the second auxiliary colour.
            if ((_RetroMeasurement != null ? _RetroMeasurement.AuxColor2 : this._Retro.AuxColor2) != LegendColor.None &&
                (_RetroMeasurement != null ? _RetroMeasurement.AuxColor2 : this._Retro.AuxColor2) != LegendColor.Unknown)
            {
                aux2Reading = (short)_SmartPropertyGrid.FindProperty(
                    (short)MeasurementFields.Aux2Reading).Property.Value.GetValue();
                if (aux2Reading < 1)
                {
                    if (aux2Reading == 0)
                    {
                        errorMsg = "Please enter the Auxiliary Color 2 (" +
                            this._Retro.AuxColor2 + ") Reading.";
                    }
                    else
                    {
                        errorMsg = "Please enter a positive value for the Auxiliary" +
                            " Color 2 (" + this._Retro.AuxColor2 + ") Reading.";
                    }
                    MessageBox.Show(this, errorMsg, "Enter Reading",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            bool measurementFailed = false;
            // Computed only after every required reading has passed, from the readings gathered
            // above.
            measurementFailed = IsMeasurementFailed(backgroundReading,
                legendReading, aux1Reading, aux2Reading);

            // In edit mode the recomputed flag is stored on the object before EndEdit, so it
            // matches the readings as they now stand. No database call is made here.
            if (_RetroMeasurement != null)
            {
                this._RetroMeasurement.IsFailed = measurementFailed;
                this._RetroMeasurement.EndEdit();
            }
            else
            {
                // Add mode reads the remaining rows, which are not checked. The insert uses the
                // sign's current colours, so the new measurement records the colours it was taken
                // against.
                int newID = 0;
                DateTime date = (DateTime)_SmartPropertyGrid.FindProperty(
                    (short)MeasurementFields.Date).Property.Value.GetValue();
                string instrument = (string)_SmartPropertyGrid.FindProperty(
                    (short)MeasurementFields.Instrument).Property.Value.GetValue();
                string memo = (string)_SmartPropertyGrid.FindProperty(
                    (short)MeasurementFields.Memo).Property.Value.GetValue();

                using (SqlConnection conn =
                    new SqlConnection(((SqlServerConnectionInfo)Core.CoreUtils.GlobalUserInfo.ConnectionInfo)
                        .ADONETConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "SIGN_InsertRetroMeasurement";
                        cmd.Parameters.Add("@RetroID", SqlDbType.Int).Value =
                            this._Retro.RetroID;

                        cmd.Parameters.Add("@Date", SqlDbType.SmallDateTime).Value = date;
                        cmd.Parameters.Add("@BackgroundReading", SqlDbType.SmallInt).Value =
                            backgroundReading;
                        cmd.Parameters.Add("@LegendReading", SqlDbType.SmallInt).Value =
                            legendReading;
                        cmd.Parameters.Add("@Aux1Reading", SqlDbType.SmallInt).Value =
                            aux1Reading;
                        cmd.Parameters.Add("@Aux2Reading", SqlDbType.SmallInt).Value =
                            aux2Reading;
                        cmd.Parameters.Add("@Instrument", SqlDbType.VarChar, 50).Value =
                            instrument;
                        cmd.Parameters.Add("@Memo", SqlDbType.Text).Value = memo;
                        cmd.Parameters.Add("@BackgroundColor", SqlDbType.TinyInt).Value =
                            this._Retro.BackgroundColor;
                        cmd.Parameters.Add("@LegendColor", SqlDbType.TinyInt).Value =
                            this._Retro.LegendColor;
                        cmd.Parameters.Add("@AuxColor1", SqlDbType.TinyInt).Value =
                            this._Retro.AuxColor1;
                        cmd.Parameters.Add("@AuxColor2", SqlDbType.TinyInt).Value =
                            this._Retro.AuxColor2;
                        // The computed flag is sent with the row, and @IsValid is always true for
                        // a new measurement.
                        cmd.Parameters.Add("@IsFailed", SqlDbType.Bit).Value =
                            measurementFailed;
                        cmd.Parameters.Add("@IsValid", SqlDbType.Bit).Value = true;

                        SqlParameter idParameter = new SqlParameter("@ID", SqlDbType.Int);
                        idParameter.Direction = ParameterDirection.Output;
                        cmd.Parameters.Add(idParameter);
                        cmd.ExecuteNonQuery();

                        // The new key is read from the output parameter after the procedure runs,
                        // exactly as in SaveVisual.
                        newID = Int32.Parse(cmd.Parameters["@ID"].Value.ToString());
                    }
                    conn.Close();

                    // As in SaveVisual, the object is built only for a positive ID, and it carries
                    // the same values and colours that were inserted.
                    if (newID > 0)
                    {
                        _RetroMeasurement = new RetroMeasurement(newID,
                            this._Retro.RetroID, date,
                            backgroundReading, legendReading, aux1Reading, aux2Reading,
                            this._Retro.BackgroundColor, this._Retro.LegendColor,
                            this._Retro.AuxColor1, this._Retro.AuxColor2,
                            instrument, measurementFailed, memo);
                    }
                }
            }
            // Reached by both the edit and add paths once validation has passed; callers then read
            // RetroMeasurement.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
    }
}
