/*
 * Runs a modal dialog that collects the settings for a road strategy or plan: a filter, an
 * evaluation date, a number of years and an inflation rate. The three static entry points build
 * the form with different isNew and isEdit flags, show it, and turn an OK result into a
 * StrategyCreateData, or into null otherwise. The form works directly on the caller's
 * StrategyDataManager. The constructor may add a new strategy to it, the filter buttons and date
 * picker write into its Strategy, and PopulateSmartPropertyGrid reloads that strategy and lists
 * its pavement subtypes. OkButton_Click checks the choices, then copies the text box values and
 * the grid's enabled flags back into the strategy before closing.
 */
namespace VELVATEC.Roadsoft.Road
    {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.PCL;
    using DALRINOR.Common.Utils;
    using DALRINOR.Common.WinForms;
    using DALRINOR.SmartPropertyGrid;
    using Core;
    using Core.Filter;
    using Curve;
    using OM.Strategy;
    using Properties;
    using Shared.Properties;
    using VisualHint.SmartPropertyGrid;
    using VELVATEC.Common.DB.DALUtils;
    using static VELVATEC.Roadsoft.Core.CoreUtils;
    using Shared;
    using Shared.PCL;
    using Road.OM.Strategy;
    using VELVATEC.Roadsoft.Road.OM;
    using SurfaceSubtype = VELVATEC.Roadsoft.Road.OM.Strategy.SurfaceSubtype;

    public partial class StrategyCreateForm : RSLDCBaseForm
        {
        #region Private and Protected Fields
        /// <summary>
        /// Shared with the caller, so whatever the form writes into its Strategy or UserSettings is
        /// still there after the dialog closes, whether it closes with OK or Cancel.
        /// </summary>
        private StrategyDataManager _StrategyDataManager;
        /// <summary>
        /// Cast with as, so it is null when the layer's builder is some other type; only the Open
        /// Filter handler uses it.
        /// </summary>
        private RoadFilterBuilder _RoadFilterBuilder;
        private string _FilterName = "";
        /// <summary>
        /// Passed to FilterBuilderForm when the user defines a new filter.
        /// </summary>
        private RSMapLayer _RoadLayer;
        /// <summary>
        /// The filter chosen in this dialog; PopulateSmartPropertyGrid lists pavement types only
        /// while this is above zero.
        /// </summary>
        private short _FilterID;
        /// <summary>
        /// _IsNew, _IsEdit, _ReadOnly and _IsPlanner are set once by the constructor and decide the
        /// title, the hint texts, which controls are enabled, and whether OK saves user defaults.
        /// </summary>
        private bool _IsNew;
        private bool _IsEdit;
        private bool _ReadOnly;
        private bool _IsPlanner = false;

        #endregion

        #region Public and Internal methods
        /// <summary>
        /// Opens the dialog on the strategy already held by sdm (isNew false, isEdit true), so OK
        /// neither saves user defaults nor reloads the strategy. UseModelTreatments is passed as
        /// false because the check box stays hidden in this mode.
        /// </summary>
        public static StrategyCreateData EditSettings(RSMapLayer roadRSMapLayer, StrategyDataManager sdm, bool readOnly, bool isPlanner = false)
            {
            using (StrategyCreateForm cf = new StrategyCreateForm(roadRSMapLayer, sdm, false, true, readOnly, isPlanner))
                {
                // ShowDialog blocks until the form closes, and the properties are read before the
                // using block disposes the form.
                return cf.ShowDialog(Form.ActiveForm) == DialogResult.OK
                           ? new StrategyCreateData(cf.FilterID, cf.FilterName, false)
                           : null;
                }
            }

        /// <summary>
        /// Create a new plan - user will try to select filter from options.
        /// </summary>
        public static StrategyCreateData SetNewSettings(RSMapLayer roadRSMapLayer, StrategyDataManager sdm, bool readOnly, bool isPlanner)
            {
            // isNew true makes the constructor add a fresh strategy to sdm and show the
            // model-treatments check box, so this is the only entry point that returns that check
            // box's outcome.
            using (StrategyCreateForm cf = new StrategyCreateForm(roadRSMapLayer, sdm, true, false, readOnly, isPlanner))
                {
                return cf.ShowDialog(Form.ActiveForm) == DialogResult.OK
                           ? new StrategyCreateData(cf.FilterID, cf.FilterName, cf.UseModelTreatments)
                           : null;
                }
            }

        /// <summary>
        /// Create a new plan using an existing filter
        /// </summary>
        public static StrategyCreateData SetExistingSettings(RSMapLayer roadRSMapLayer, StrategyDataManager sdm, bool readOnly)
            {
            // Both flags are false, so no strategy is added, yet OK still saves user defaults and
            // reloads the strategy just as it does for a new one.
            using (StrategyCreateForm cf = new StrategyCreateForm(roadRSMapLayer, sdm, false, false, readOnly, false))
                {
                return cf.ShowDialog(Form.ActiveForm) == DialogResult.OK
                           ? new StrategyCreateData(cf.FilterID, cf.FilterName, false)
                           : null;
                }
            }

        public short FilterID
            {
            get { return _FilterID; }
            }

        public string FilterName
            {
            get { return this._FilterName; }
            // Stores null as an empty string. Only NewFilterButton_Click assigns through this
            // setter; the constructor and OpenFilterButton_Click write the field directly.
            private set
                {
                if (value == null)
                    {
                    _FilterName = "";
                    }
                else
                    {
                    _FilterName = value;
                    }
                }
            }

        /// <summary>
        /// Set only by PopulateHiddenTreatmentsWithModel, which OK runs when the visible check box
        /// is ticked.
        /// </summary>
        public bool UseModelTreatments { get; private set; }
        #endregion

        #region Private and Protected methods
        internal StrategyCreateForm(RSMapLayer roadRSMapLayer, StrategyDataManager sdm, bool isNew, bool isEdit, bool readOnly, bool isPlanner)
            {
            try
                {
                this.InitializeComponent();

                _NewFilterButton.Image = Shared.Properties.Resources.add;
                _OpenFilterButton.Image = VELVATEC.Roadsoft.Road.Properties.Resources.openfolderHS;

                _TreatmentVisibilityButton.Image = VELVATEC.Roadsoft.Road.Properties.Resources.visibility_icon_green;
                _CancelButton.Image = Shared.Properties.Resources.cancel;
                _OkButton.Image = Shared.Properties.Resources.accept;
                _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

                _RoadLayer = roadRSMapLayer;
                _RoadFilterBuilder = roadRSMapLayer.FilterBuilder as RoadFilterBuilder;
                _StrategyDataManager = sdm;
                _ReadOnly = readOnly;
                _IsNew = isNew;
                _IsEdit = isEdit;
                _IsPlanner = isPlanner;

                // A new strategy starts from the user's saved defaults for years, base year,
                // inflation and the budget constant; OkButton_Click later writes the first three
                // back to those defaults.
                if(_IsNew)
                    {
                    _UseModelTreatmentsCheckBox.Visible = true;
                    _StrategyDataManager.AddNewStrategy();
                    _StrategyDataManager.Strategy.Years = sdm.UserSettings.Years;
                    _StrategyDataManager.Strategy.BaseYear = sdm.UserSettings.BaseYear;
                    _StrategyDataManager.Strategy.Inflation = sdm.UserSettings.Inflation;
                    _StrategyDataManager.Strategy.InflationBudgetConstant = sdm.UserSettings.InflationBudgetConstant;
                }

                // For a new strategy these take whatever filter the added strategy carries; for an
                // existing one they show its current filter.
                _FilterID = _StrategyDataManager.Strategy.FilterID;
                _FilterName = _StrategyDataManager.Strategy.FilterName;
                _SelectedFilterNameLabel.Text = _StrategyDataManager.Strategy.FilterName;
                }
            catch ( Exception exp )
                {
                throw exp;
                }
            finally
                {
                // Resets the cursor whether or not construction succeeded.
                Cursor.Current = Cursors.Default;
                }
            }

        /// <summary>
        /// Closing with Cancel makes the entry points return null. A filter or date already written
        /// into the shared strategy is not undone here.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
            {
            try
                {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                }
            catch ( Exception exp )
                {
                CommonUtils.DisplayException(exp, this);
                }
            }

        private void EvalDate_ValueChanged(object sender, EventArgs e)
            {
            // Returns early while the Load handler sets the stored date inside a HushHelper block,
            // so opening the form does not trigger a second strategy reload.
            if (HushHelper.IsKeyHushed(_EvalDatePicker))
                {
                return;
                }
            // Only the date part is kept; PopulateSmartPropertyGrid compares it with today's date
            // to decide whether to apply filter history.
            _StrategyDataManager.Strategy.DateRun = _EvalDatePicker.Value.Date;

            // With no filter there is nothing to reload. Otherwise the grid is rebuilt with a
            // forced reload so the subtypes match the new date.
            if ( _StrategyDataManager.Strategy.FilterID > 0 )
                {
               PopulateSmartPropertyGrid(true);
               }
            }

        private void StrategyCreateForm_Load(object sender, EventArgs e)
            {
            try
                {
                // Passing false reloads only when the strategy's SubTypes are still null, so an
                // already loaded strategy is shown as it is.
                PopulateSmartPropertyGrid(false);

                // The titles are assigned in sequence, so later checks win. Read-only mode turns
                // any title into View Strategy Settings, and read-only planner mode then turns it
                // into View Plan Settings.
                if ( _IsEdit )
                    {
                    this.Text = "Edit Strategy Settings";
                    Hint_Label.Text = "";
                    }
                else
                    {
                    this.Text = "Set Strategy Settings";
                    }

                if ( _ReadOnly )
                    {
                    this.Text = "View Strategy Settings";
                    }

                // Disables every input, OK included, so a read-only planner can only cancel.
                if ( _ReadOnly && _IsPlanner )
                    {
                    //change to reflect the Plan screen rather than the strategy screen.
                    _OkButton.Enabled = false;
                    _EvalDatePicker.Enabled = false;
                    _InflationTextBox.Enabled = false;
                    _YearsTextBox.Enabled = false;
                    _ToolStrip.Enabled = false;
                    _SmartPropertyGrid.Enabled = false;
                    Hint_Label.Text = "[Read Only Mode] Open strategy design to edit the settings.";
                    this.Text = "View Plan Settings";
                    }
                
                // For a new planner plan only the wording changes; the inputs stay enabled.
                if (_IsPlanner && !_ReadOnly && _IsNew)
                    {
                    //change to reflect the Plan screen rather than the strategy screen.
                    #region New Planner Plan
                    this.Text = "Create Plan Using a Filter";
                    Hint_Label.Text = "Click Open Filter to select an existing filter or New Filter to define a new filter.";

                    _C1SuperTooltip.SetToolTip(this._TreatmentVisibilityButton,
                    "Hide/Show the treatments in planner design");

                    _C1SuperTooltip.SetToolTip(this._EvalDateLabel,
                    "Select the date on which the analysis should be performed.");

                    _C1SuperTooltip.SetToolTip(this._EvalDatePicker,
                    "Select the date on which the analysis should be performed.");

                     _C1SuperTooltip.SetToolTip(this._NumYearsLabel,
                    "Choose the number of years the plan will cover.");

                    _C1SuperTooltip.SetToolTip(this._YearsTextBox,
                    "Choose the number of years the plan will cover.");
                    #endregion
                }

                // Editing an existing plan locks the evaluation date, so OK writes back the date
                // the picker was loaded with.
                if (_IsPlanner && !_ReadOnly && _IsEdit)
                {
                    //change to reflect the Plan screen rather than the strategy screen.
                    #region Modified Planner Plan

                    _EvalDatePicker.Enabled = false;

                    this.Text = "Edit Plan Settings";
                    Hint_Label.Text = "";

                    _C1SuperTooltip.SetToolTip(this._TreatmentVisibilityButton,
                    "Hide/Show the treatments in planner design");

                    _C1SuperTooltip.SetToolTip(this._EvalDateLabel,
                    "Evaluation Date cannot be edited on an existing plan.");

                    _C1SuperTooltip.SetToolTip(this._EvalDatePicker,
                    "Evaluation Date cannot be edited on an existing plan.");

                    _C1SuperTooltip.SetToolTip(this._NumYearsLabel,
                    "Choose the number of years the plan will cover.");

                    _C1SuperTooltip.SetToolTip(this._YearsTextBox,
                    "Choose the number of years the plan will cover.");
                    #endregion
                }

                _YearsTextBox.Text = _StrategyDataManager.Strategy.Years.ToString();

                // Example: a strategy whose BaseYear is 1900 gets the current year and a run date
                // of today, and the picker below then shows today.
                if ( _StrategyDataManager.Strategy.BaseYear == 1900 )
                    {
                    _StrategyDataManager.Strategy.BaseYear = DateTime.Today.Year;

                    //if we have a base year of 1900 then we are probably
                    //looking at a new strategy that has no settings, and
                    //we want to set a default.
                    _StrategyDataManager.Strategy.DateRun = DateTime.Today;
                    }

                // The hush stops EvalDate_ValueChanged from reacting to this assignment made in
                // code.
                using (new HushHelper(_EvalDatePicker))
                    {
                    _EvalDatePicker.Value = _StrategyDataManager.Strategy.DateRun;
                    }

                var valInflation = _StrategyDataManager.Strategy.Inflation;
                _InflationTextBox.Text = valInflation.ToString();
                }
            catch ( Exception exp )
                {
                CommonUtils.DisplayException(exp, this);
                }
            }
       
        /// <summary>
        /// Control characters such as Backspace pass and digits pass. A point passes only while the
        /// text has none; every other key is swallowed by setting Handled. Text pasted with Ctrl+V
        /// is not filtered here and is caught by the Validating handler.
        /// </summary>
        private void _InflationTextBox_KeyPress(object sender, KeyPressEventArgs e)
            {
            if ( !char.IsControl(e.KeyChar)
                && !char.IsDigit(e.KeyChar)
                && e.KeyChar != '.' )
                {
                e.Handled = true;
                }

            // only allow one decimal point
            if ( e.KeyChar == '.'
                && ( sender as TextBox ).Text.IndexOf('.') > -1 ) 
                { 
                e.Handled = true;
                }
            }

        /// <summary>
        /// Rejects blank, non-numeric or out-of-range text, for example 100 or -1. It shows an
        /// error icon and sets Cancel, which keeps focus in the box; a valid value such as 3.5
        /// clears the icon.
        /// </summary>
        private void _InflationTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
            {
            decimal val = new decimal();

            if (this._InflationTextBox.Text.Trim().IsNullOrEmpty() ||
                !decimal.TryParse(this._InflationTextBox.Text, out val) ||
                val < 0.0M || val > 99.99M)
                {
                this._ErrorProvider.SetError(this._InflationTextBox, "Inflation value must be between 0 and 99.99");
                e.Cancel = true;
                return;
                }

            this._ErrorProvider.SetError(this._InflationTextBox, string.Empty);
            }

        /// <summary>
        /// Lets the user define a new filter. On success the ID and name go into both the form and
        /// the strategy, the grid is rebuilt with a forced reload, and the filter is checked
        /// against the strategy's plans. If the filter dialog is cancelled, nothing changes.
        /// </summary>
        private void NewFilterButton_Click(object sender, EventArgs e)
            {
            try
                {
                short filterID;

                string filterName;

                if (FilterBuilderForm.GetFilterIDAndName(_RoadLayer, this, out filterID, out filterName) )
                    {
                    _FilterID = filterID;

                    //_StrategyDataManager.Strategy.FilterID is used to populate the data later,
                    //so we need to set it in the Strategy object as well                    
                    FilterName = filterName;
                    _SelectedFilterNameLabel.Text = this.FilterName;
                    _StrategyDataManager.Strategy.FilterID = filterID;
                    _StrategyDataManager.Strategy.FilterName = filterName;
                    PopulateSmartPropertyGrid(true);
                    this.Validate_Filter();
                    }
                }
            catch ( Exception exp )
                {
                CommonUtils.DisplayException(exp, this);
                }
            finally
                {
                Cursor.Current = Cursors.Default;
                }
            }

        /// <summary>
        /// Follows the same steps as NewFilterButton_Click, but picks an existing filter from the
        /// list form through the road filter builder.
        /// </summary>
        private void OpenFilterButton_Click(object sender, EventArgs e)
            {
            try
                {
                short filterID;

                string filterName;

                if ( FilterListForm.GetFilterIDAndName(this, _RoadFilterBuilder, out filterID, out filterName) )
                    {
                    _FilterID = filterID;

                    this._FilterName = filterName;

                    //_StrategyDataManager.Strategy.FilterID is used to populate the data later,
                    //so we need to set it in the Strategy object as well
                    _SelectedFilterNameLabel.Text = filterName;
                    _StrategyDataManager.Strategy.FilterID = filterID;
                    _StrategyDataManager.Strategy.FilterName = filterName;
                    PopulateSmartPropertyGrid(true);
                    this.Validate_Filter();
                    }
                }
            catch ( Exception exp )
                {
                CommonUtils.DisplayException(exp, this);
                }
            finally
                {
                Cursor.Current = Cursors.Default;
                }
            }

        /// <summary>
        /// The checks run in order, and each failure shows a message and returns with the dialog
        /// still open. A filter must be set, the strategy must have subtypes, and at least one
        /// subtype row in the grid must be enabled. Only after all three pass are any values saved.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
            {
            try
                {
                //tests to catch weird stuff
                if ( _StrategyDataManager.Strategy.FilterID <= 0 )
                    {
                    MessageBox.Show(this, "You must select a filter to continue.",
                                    "No Filter Selected",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }

                if ( _StrategyDataManager.Strategy.SubTypes.Count == 0 )
                    {
                    MessageBox.Show(this,
                                    "You must choose a filter that contains paved roads.",
                                    "Pavement Types Missing",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return;
                    }
                // ORs together the enabled state of every subtype row found in the grid. Example:
                // three rows with two of them disabled still give true.
                var enableTest = false;
                foreach ( var sst in _StrategyDataManager.Strategy.SubTypes )
                    {
                    var p = _SmartPropertyGrid.FindProperty(sst.ID);
                    if ( p != null )
                        {
                        enableTest |= p.Property.Enabled;
                        }
                    }
                if ( !enableTest )
                    {
                    MessageBox.Show(this,
                                    "You must select at least one subtype to continue.",
                                    "Pavement Type Missing",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return;
                    }

                //save default data from explorer form
                if (_IsNew || !_IsEdit)
                    {
                    // int.Parse and double.Parse throw on text the Validating handlers would
                    // reject; the catch shows the error and the dialog stays open. The base year
                    // is taken from the picker's year.
                    _StrategyDataManager.UserSettings.Years = int.Parse(_YearsTextBox.Text);
                    _StrategyDataManager.UserSettings.BaseYear = _EvalDatePicker.Value.Year;
                    _StrategyDataManager.UserSettings.Inflation = double.Parse(_InflationTextBox.Text);
                    _StrategyDataManager.UserSettings.Save();
                    }

                //save strategy settings from Create Strategy form
                _StrategyDataManager.Strategy.Years = int.Parse(_YearsTextBox.Text);
                // BaseYear follows the picker's year, so any run date within a year gives that
                // year.
                _StrategyDataManager.Strategy.BaseYear = _EvalDatePicker.Value.Year;
                _StrategyDataManager.Strategy.DateRun = _EvalDatePicker.Value.Date;
                _StrategyDataManager.Strategy.Inflation = double.Parse(_InflationTextBox.Text);

                // In new or existing-settings mode the strategy is loaded again with the chosen
                // settings and marked as not yet saved.
                if (_IsNew || !_IsEdit)
                    {
                    _StrategyDataManager.Strategy.Load(OM.Strategy.Strategy.LoadType.Load);
                    _StrategyDataManager.Strategy.NewAndUnsaved = true;
                    }

                foreach ( var sst in _StrategyDataManager.Strategy.SubTypes )
                    {
                    //All subtypes are added in DataManger.cs, even if they are not saved,
                    //so we need to check the form settings for the right subtypes.
                    var p = _SmartPropertyGrid.FindProperty(sst.ID);
                    if ( p != null )
                        {
                        // Writes each row's enabled state back to Use, which reverses what
                        // PopulateSmartPropertyGrid did. Subtypes with no row keep their current
                        // Use value.
                        sst.Use = p.Property.Enabled;
                        }
                    }

                // Visible is true only in new mode, so a ticked box has no effect in the other
                // modes.
                if (_UseModelTreatmentsCheckBox.Visible && _UseModelTreatmentsCheckBox.Checked)
                    {
                    this.PopulateHiddenTreatmentsWithModel();
                    }

                // The entry points test this DialogResult; Close runs only after all state has
                // been written.
                this.DialogResult = DialogResult.OK;

                this.Close();
                }
            catch ( Exception exp )
                {
                CommonUtils.DisplayException(exp, this);
                }
            }

        /// <summary>
        /// Snapshots the current paved-surface treatments, runs the procedure that adds model
        /// treatments, and reloads the strategy's treatments. Rows that exist afterwards but not
        /// before are the added ones, and their IDs join a copy of the hidden list. The hidden list
        /// is then rebuilt from every treatment whose name lacks the marker text.
        /// </summary>
        private void PopulateHiddenTreatmentsWithModel()
            {
            UseModelTreatments = true;
            var currentTreatments = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, "ROAD_GetPavedSurfTreatments" );
            // DataRowCollection.Contains needs a primary key, so ActivityID is set as the key on
            // both tables before the lookup.
            var pk = new[] { currentTreatments.Columns["ActivityID"] };
            currentTreatments.PrimaryKey = pk;
            Procs.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, "ROAD_PopulateModelTreatments");
            _StrategyDataManager.Strategy.LoadTreatments();
            var allTreatments = Procs.GetDataTable(GlobalUserInfo.ConnectionInfo, "ROAD_GetPavedSurfTreatments");
            var allpk = new[] { allTreatments.Columns["ActivityID"] };
            allTreatments.PrimaryKey = allpk;
            // Example: IDs 1 and 2 before and 1, 2, 7 and 8 after give rows 7 and 8.
            var modTreatments = allTreatments.AsEnumerable()
                .Where(trow => !currentTreatments.Rows.Contains(trow["ActivityID"]))
                .ToArray();
            // The copy is rebuilt from scratch each time, first from the current hidden IDs and
            // then from the added IDs.
            _StrategyDataManager.UserSettings.HiddenTreatments_Copy.Clear();
            foreach ( var ht in _StrategyDataManager.UserSettings.HiddenTreatments )
                {
                _StrategyDataManager.UserSettings.HiddenTreatments_Copy.Add(ht);
                }
            foreach ( var row in modTreatments )
                {
                var tAID = (short)row["ActivityID"];
                _StrategyDataManager.UserSettings.HiddenTreatments_Copy.Add(tAID);
                }

            // Cleared before the rebuild, so treatments whose name contains the marker text end up
            // visible.
            _StrategyDataManager.UserSettings.HiddenTreatments.Clear();
            var filteredModTreatments = allTreatments.AsEnumerable()
                .Where(trow => !trow["Treatment"].ToString().Contains("R$Model"))
                .ToArray();
            foreach ( var row in filteredModTreatments )
                {
                var sstID = (int)row["SurfTypeID"];
                var tID = (short)row["ActivityID"];
                // Rows with a SurfTypeID other than 34 are always hidden. A row with 34 stays
                // hidden only if it is in the copy. Example: an added ID 7 on type 34 is in the
                // copy and stays hidden, while an ID on type 34 that was neither hidden nor added
                // stays visible.
                if (sstID != 34)
                    {
                    _StrategyDataManager.UserSettings.HiddenTreatments.Add(tID);
                    }
                else
                    {
                    if (_StrategyDataManager.UserSettings.HiddenTreatments_Copy.Contains(tID))
                        {
                        _StrategyDataManager.UserSettings.HiddenTreatments.Add(tID);
                        }
                    }
                }
            }

        /// <summary>
        /// Edits the user's hidden-treatment settings in a modal child form; nothing on this form
        /// is refreshed afterwards.
        /// </summary>
        private void _TreatmentButton_Click(object sender, EventArgs e)
            {
            try
                {
                using (var sform = new StrategyTreatmentVisibilityForm(_StrategyDataManager.UserSettings))
                    {
                    sform.ShowDialog();
                    }

                }
            catch ( Exception exp )
                {
                CommonUtils.DisplayException(exp, this);
                }
            }

        /// <summary>
        /// Only control keys and digits get through, so no sign or decimal point can be typed.
        /// </summary>
        private void _YearsTextBox_KeyPress(object sender, KeyPressEventArgs e)
            {
            if ( !char.IsControl(e.KeyChar)
                && !char.IsDigit(e.KeyChar) )
                {
                e.Handled = true;
                }
            }

        /// <summary>
        /// Follows the same pattern as the inflation check, with a whole-number range of 0 to 50.
        /// Example: 60 shows the error and keeps focus in the box.
        /// </summary>
        private void _YearsTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
            {
            int val = 0;

            if (_YearsTextBox.Text.Trim().IsNullOrEmpty() ||
                !int.TryParse(_YearsTextBox.Text, out val) ||
                val < 0 || val > 50)
                {
                this._ErrorProvider.SetError(_YearsTextBox, "Year value must be between 0 and 50");
                e.Cancel = true;
                return;
                }

            this._ErrorProvider.SetError(_YearsTextBox, string.Empty);
            }

        //detaches the value changed handler while the calendar is open and
        //reattaches it on close, so browsing the calendar doesn't raise it
        private void _EvalDatePicker_DropDown(object sender, System.EventArgs e)
            {
            _EvalDatePicker.ValueChanged -= new System.EventHandler(this.EvalDate_ValueChanged);
            }

        /// <summary>
        /// Reattaches the handler and calls it once directly, so the chosen date is applied once
        /// after browsing. A reload runs even if the date did not change.
        /// </summary>
        private void _EvalDatePicker_CloseUp(object sender, System.EventArgs e)
            {
            _EvalDatePicker.ValueChanged += new System.EventHandler(this.EvalDate_ValueChanged);
            EvalDate_ValueChanged(sender, e);
            }

        /// <summary>
        /// Rebuilds the grid from scratch. The root category always holds the filter name, bound to
        /// the strategy's FilterName. Pavement types are added only once a filter is chosen, after
        /// an optional reload that runs in a modal progress form.
        /// </summary>
        private void PopulateSmartPropertyGrid(bool reloadStrategy)
            {
            _SmartPropertyGrid.Clear();
            var categoryEnumerator = _SmartPropertyGrid.AppendRootCategory(0, "Filter Information");
            var propertyEnumerator = _SmartPropertyGrid.AppendProperty(categoryEnumerator, 0, "Current Filter",
                                                      _StrategyDataManager.Strategy, "FilterName", "");
            propertyEnumerator.Property.ForeColor = Color.RoyalBlue;
            if ( _FilterID > 0 )
                {
                // reloadStrategy forces the reload; otherwise it runs only when SubTypes has never
                // been loaded.
                if (_StrategyDataManager.Strategy.SubTypes == null || reloadStrategy)
                    {
                    using (var process = new LongProcessRunnerForm(() =>
                        {
                        _StrategyDataManager.Strategy.PreLoad();

                        // When the run date is not today, each segment's surface subtype is set to
                        // the one in its latest filter history row.
                        if (_StrategyDataManager.Strategy.DateRun.Date != DateTime.Today.Date)
                            {
                            var dt = Curve.BRATETOR.Get_Filter_History_Data(_StrategyDataManager.Strategy.FilterID, _StrategyDataManager.Strategy.DateRun);

                            foreach (var segment in _StrategyDataManager.Strategy.Segments)
                                {
                                // Max over boxed dates returns null for a segment with no history
                                // rows. The null check below then skips that segment and leaves
                                // its subtype unchanged.
                                var maxDate = dt.AsEnumerable()
                                                   .Where(seg => (int) seg["SegmentID"] == segment.SegmentID)
                                                   .Select(h => h["Date"]).Max();
                                if (maxDate != null)
                                    {
                                    // First takes a row for that latest date. Single below throws
                                    // unless exactly one SST entry has the row's SubType.
                                    var row = dt.AsEnumerable()
                                                   .First(seg => (int) seg["SegmentID"] == segment.SegmentID
                                                            && (DateTime) seg["Date"] == (DateTime) maxDate);

                                    if (segment.RoadOM.SurfaceSubtype.ID != (int)row["SubType"])
                                        segment.RoadOM.SurfaceSubtype = _StrategyDataManager.Strategy.SST
                                            .Single(sst => sst.ID == (int)row["SubType"]).RoadOM;
                                    }
                                }
                            }

                        // Runs last, after any subtype changes made to the segments above.
                        _StrategyDataManager.Strategy.LoadSubTypes();
                        }, "Loading strategy..."))
                        {
                        // The wait cursor covers the modal progress dialog and is reset when that
                        // dialog closes.
                        this.Cursor = Cursors.WaitCursor;
                        process.ShowDialog(this);
                        this.Cursor = Cursors.Default;
                        }
                    }

                var surfaceCategory = _SmartPropertyGrid.AppendSubCategory(categoryEnumerator, 0, "Pavement Types in Filter");

                // Each subtype row is keyed by its ID, which OkButton_Click passes to
                // FindProperty. Rows are sorted by subtype name and carry the lane-miles text.
                foreach (var st in _StrategyDataManager.Strategy.SubTypes.OrderBy(st => st.Subtype))
                    {
                    propertyEnumerator = _SmartPropertyGrid.AppendManagedProperty(surfaceCategory, st.ID,
                                                                    st.Subtype, typeof(String),
                                                                    "Lane Miles: " + st.LaneMiles, "");
                    this._SmartPropertyGrid.SetManuallyDisabled(propertyEnumerator, true);
                    // The row's enabled state mirrors st.Use, and OK reads it back as the user's
                    // choice.
                    this._SmartPropertyGrid.EnableProperty(propertyEnumerator, st.Use);
                    }
                }
            }

        /// <summary>
        /// Stops the OK button if subtypes are missing in the filter.
        /// </summary>
        private void Validate_Filter()
            {
            // Loads the strategy's plans and collects the distinct subtype IDs they use. If any of
            // these is missing from the new filter's subtypes, OK is disabled and a warning lists
            // every plan subtype.
            _StrategyDataManager.Strategy.LoadPlans(false);
            var existingPST = _StrategyDataManager.Strategy.Plans.Select(p => p.SubTypeID).AsParallel().Distinct().ToArray();
            StringBuilder sst_string = new StringBuilder();
            bool test = false;
            foreach (int pst in existingPST)
                {
                if (_StrategyDataManager.Strategy.SubTypes.FirstOrDefault(st => st.ID == pst) == null)
                    {
                    test = true;
                    }
                // Single throws when SST lacks the ID, and the calling button handler catches and
                // displays the error.
                SurfaceSubtype result = _StrategyDataManager.Strategy.SST.Single(st => st.ID == pst);
                sst_string.Append(result.Subtype.ToString() + ", ");
                }

            // OK is enabled first, so choosing a valid filter later undoes an earlier block.
            _OkButton.Enabled = true;
            if (test)
                {
                this._OkButton.Enabled = false;
                // Example: "A, B, C, " loses its last two characters and becomes "A, B, C". Two
                // commas remain, so the last one becomes ", and", giving "A, B, and C". "A, B" has
                // one comma and becomes "A and B", and a single "A" is left as it is.
                sst_string.Remove(sst_string.Length - 2, 2);

                //add and to the end. Culls the last ",".
                var lastIndex = sst_string.ToString().LastIndexOf(",");
                var count = Regex.Matches(sst_string.ToString(), ",").Count;
                if (count > 1)
                    {
                    sst_string.Replace(",", ", and", lastIndex, 1);
                    }
                else if (count == 1)
                    {
                    sst_string.Replace(",", " and", lastIndex, 1);
                    }
                MessageBox.Show(this,
                                "This filter is missing pavement types for the selected strategy." +
                                Environment.NewLine + "Choose a filter that contains all the pavement types in the strategy: "
                                + Environment.NewLine
                                + (sst_string.ToSafeString()) + ".",
                                "Pavement Types Missing",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                }
            }
        #endregion        
        }
   }
