/*
 * Shows a modal dialog around a FilterBuilderControl bound to one map layer's FilterBuilder, run
 * in one of five modes. The static entry points build the form, show it, and then read the result
 * from the layer's FilterBuilder (ID, Name or CriteriaString). Some of them restore the
 * FilterBuilder's earlier state when the result is not OK. Form_Load picks the visible buttons for
 * the mode. Apply, selection and legacy work runs inside a LongProcessRunnerForm. The shared field
 * _OverrideDialogResult starts as Cancel and becomes OK after a successful apply or OK click;
 * Cancel and FormClosing both copy it into DialogResult, so the dialog only ever reports OK or
 * Cancel.
 */
using System;
using System.Windows.Forms;
using DALRINOR.Common.WinForms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core.Properties;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Threading;

namespace VELVATEC.Roadsoft.Core.Filter
{
    public partial class FilterBuilderForm : RSLDCBaseForm
    {
        #region Public Methods
        /// <summary>
        /// The direct cast needs a BuiltinMapLayer and throws InvalidCastException otherwise.
        /// Cancel returns an empty string. An OK close in ApplyForLegacy mode has already run
        /// PopulateFilter_LegacySync and guaranteed that criteria exist.
        /// </summary>
        public static string ApplyLegacyFilter(RSMapLayer mapLayer, IWin32Window parentForm)
        {
            using (FilterBuilderForm filterBuilderForm = new FilterBuilderForm((BuiltinMapLayer)mapLayer, FormMode.ApplyForLegacy))
            {
                if (filterBuilderForm.ShowDialog(parentForm) == DialogResult.Cancel)
                    return string.Empty;
                // _MapLayer is the same layer object that was passed in, so this reads the
                // criteria as they were edited in the dialog.
                return filterBuilderForm._MapLayer.FilterBuilder.CriteriaString;
            }
        }

        /// <summary>
        /// Returns 0 unless the dialog closes with OK. In SelectFilter mode the OK button refuses
        /// to close while the ID is 0, so an OK result gives a nonzero ID.
        /// </summary>
        public static short GetFilterID(RSMapLayer mapLayer, IWin32Window parentForm)
        {
            short selectedFilterID = 0;
            using (FilterBuilderForm filterBuilderForm = new FilterBuilderForm((BuiltinMapLayer)mapLayer, FormMode.SelectFilter))
            {
                if (filterBuilderForm.ShowDialog(parentForm) == DialogResult.OK)
                {
                    selectedFilterID = mapLayer.FilterBuilder.ID;
                }
            }
            return selectedFilterID;
        }

        public static bool GetFilterIDAndName(RSMapLayer mapLayer, IWin32Window parentForm, out short selectedFilterID, out string selectedFilterName)
        {
            using (FilterBuilderForm filterBuilderForm = new FilterBuilderForm((BuiltinMapLayer)mapLayer, FormMode.SelectFilter))
            {
                // Both out values are set before the dialog is shown, so they are assigned on the
                // Cancel path as well.
                selectedFilterID = 0;
                selectedFilterName = string.Empty;
                if (filterBuilderForm.ShowDialog(parentForm) == DialogResult.Cancel)
                    return false;
                selectedFilterID = mapLayer.FilterBuilder.ID;
                selectedFilterName = mapLayer.FilterBuilder.Name;
                return true;
            }
        }

        public static bool GetFilterIDAndName(RSMapLayer mapLayer, out short selectedFilterID, out string selectedFilterName)
        {
            // Passes a null owner to the overload with the window parameter.
            return GetFilterIDAndName(mapLayer, null, out selectedFilterID, out selectedFilterName);
        }

        public static DialogResult GetUnsavedFilterBuilder(RSMapLayer mapLayer, IWin32Window parentForm, out short startupFilterID, out BindingList<FilterCriteria> startuplist, out string startupCriteria)
        {
            return GetUnsavedFilterBuilder(mapLayer, parentForm, false, out startupFilterID, out startuplist, out startupCriteria);
        }

        /// <summary>
        /// nonCrash selects UnsavedFilterNonCrash mode, which differs only in hiding the Apply as
        /// Startup Filter button. Passing true keeps the existing criteria when the control is
        /// initialized.
        /// </summary>
        public static DialogResult GetUnsavedFilterBuilder(RSMapLayer mapLayer, IWin32Window parentForm, bool nonCrash, out short startupFilterID, out  BindingList<FilterCriteria> startuplist, out string startupCriteria)
        {
            FilterBuilderForm.FormMode formMode = FormMode.UnsavedFilter;
            if (nonCrash)
            { formMode = FormMode.UnsavedFilterNonCrash; }
            using (FilterBuilderForm filterBuilderForm = new FilterBuilderForm((BuiltinMapLayer)mapLayer, formMode, true))
            {
                // The ID and deep copies of the criteria are taken before the dialog opens,
                // because edits made in the dialog change the same FilterBuilder.
                short tempFilterID = mapLayer.FilterBuilder.ID;

                BindingList<FilterCriteria> tempList = new BindingList<FilterCriteria>();
                foreach (FilterCriteria criteria in mapLayer.FilterBuilder.CriteriaList)
                {
                    tempList.Add(criteria.Clone());
                }

                DialogResult dialogResult = filterBuilderForm.ShowDialog(parentForm);

                if (dialogResult != DialogResult.OK)
                {
                    // The earlier state is restored in two steps: clear it or reload it by the
                    // saved ID, then put the copied criteria back. For example, if saved filter 7
                    // had unsaved edits and the user cancels, Load(7) runs and then the edited
                    // criteria return.
                    if (tempFilterID == 0)
                    {
                        mapLayer.FilterBuilder.Clear();
                    }
                    else
                    {
                        mapLayer.FilterBuilder.Load(tempFilterID);
                    }
                    mapLayer.FilterBuilder.ReplaceCriteriaList(tempList);
                }

                // These values stay at their defaults (0, null, null) unless an apply button
                // succeeded during this dialog.
                startupFilterID = filterBuilderForm.StartupFilterID;
                startuplist = filterBuilderForm.StartupList;
                startupCriteria = filterBuilderForm.StartupCriteriaString;

                return dialogResult;
            }
        }

        public string StartupCriteriaString
        {
            get { return _StartupCriteriaString; }
            // The equality check only skips a redundant assignment and has no other effect.
            set { if (_StartupCriteriaString != value) _StartupCriteriaString = value; }
        }

        public BindingList<FilterCriteria> StartupList
        {
            get { return _StartupList; }
            // The comparison is by reference, so an equal but different list still replaces the
            // stored one.
            set { if (_StartupList != value) _StartupList = value; }
        }

        public short StartupFilterID
        {
            get { return _StartupFilterID; }
            set { if (_StartupFilterID != value) _StartupFilterID = value; }
        }

        /// <summary>
        /// Runs in FilterBuilder mode, where closing reports OK only after a successful apply. The
        /// ID is read after the dialog closes, so a non-OK result clears the layer when that ID is
        /// 0 and otherwise reloads the filter with that current ID.
        /// </summary>
        public static void ShowFilterBuilder(BuiltinMapLayer mapLayer, Form parentForm)
        {
            using (FilterBuilderForm filterBuilderForm = new FilterBuilderForm(mapLayer))
            {
                DialogResult dialogResult = filterBuilderForm.ShowDialog(parentForm);
                short tempFilterID = mapLayer.FilterBuilder.ID;

                if (dialogResult != DialogResult.OK)
                {
                    if (tempFilterID == 0)
                    {
                        mapLayer.FilterBuilder.Clear();
                    }
                    else
                    {
                        mapLayer.FilterBuilder.Load(tempFilterID);
                    }
                }
            }
        }
        #endregion
        #region Private Form Members
        /// <summary>
        /// Holds the ID from construction and is updated after each successful apply.
        /// </summary>
        private short _CurrentlyAppliedFilterID;
        private BuiltinMapLayer _MapLayer;
        private FormMode _FormMode;
        /// <summary>
        /// Forwarded to FilterBuilderControl.Initialize in Form_Load.
        /// </summary>
        private bool _DontClearCriteriaOnLoad;
        /// <summary>
        /// The three startup fields are snapshots taken by _ApplyFilterButton_Click just before the
        /// filter is applied.
        /// </summary>
        private short _StartupFilterID;
        private BindingList<FilterCriteria> _StartupList;
        private string _StartupCriteriaString;
        #endregion
        #region Form Constructors
        /// <summary>
        /// The single-argument form defaults to FilterBuilder mode and clears criteria on load.
        /// </summary>
        private FilterBuilderForm(BuiltinMapLayer mapLayer)
            : this(mapLayer, FormMode.FilterBuilder, false)
        {
        }

        private FilterBuilderForm(BuiltinMapLayer mapLayer, FormMode mode)
            : this(mapLayer, mode, false)
        {
        }

        private FilterBuilderForm(BuiltinMapLayer mapLayer, FormMode mode, bool dontClearCriteriaOnLoad)
        {
            // Must run first because the image assignments below need the controls it creates.
            InitializeComponent();

            _ApplyStartupFilterButton.Image = Resources.Filter2HS;
            _ApplyFilterButton.Image = Resources.Filter2HS;
            _AppendSelectionButton.Image = Resources.chart_line_add;
            _ReplaceSelectionButton.Image = Resources.chart_line;
            _OKButton.Image = Shared.Properties.Resources.accept;
            _CancelButton.Image = Shared.Properties.Resources.cancel;

            // Selects the grid row under the mouse before the criteria context menu opens.
            _FilterBuilderControl.CriteriaContextMenu.Opening += CellRightClickSelect;

            _MapLayer = mapLayer;
            _FormMode = mode;

            _DontClearCriteriaOnLoad = dontClearCriteriaOnLoad;

            // The layer is updated before its FilterBuilder ID is read.
            _MapLayer.Update();
            _CurrentlyAppliedFilterID = _MapLayer.FilterBuilder.ID;

            // limit form height to screen working size
            var screenHeight = Screen.GetWorkingArea(this).Height;
            // A form taller than the working area is shrunk to 90% of it. For example, a 703 px
            // form on a 700 px working area becomes 630 px.
            if (this.Height > screenHeight)
                this.Height = Convert.ToInt32(screenHeight * 0.9);
        }

        /// <summary>
        /// Only OK or Cancel is ever stored here. Once it is OK, every way of closing reports OK.
        /// </summary>
        private DialogResult _OverrideDialogResult = DialogResult.Cancel;

        #endregion
        #region Event Handlers
        /// <summary>
        /// Serves both the Apply as Filter and Apply as Startup Filter buttons. An empty filter is
        /// ignored silently, and an empty result asks for confirmation. An unsaved filter (ID 0) or
        /// a modified saved filter must be saved before it is applied. Declining the prompt, or a
        /// Save that returns false, aborts the apply.
        /// </summary>
        private void _ApplyFilterButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_MapLayer.FilterBuilder.HasCriteria == false)
                    return;

                if (_MapLayer.FilterBuilder.RetrievedRecords.Rows.Count == 0)
                {
                    if (MessageBox.Show(this, "Your filter returns no results. Continue?", "No Results", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        return;
                }

                if (_MapLayer.FilterBuilder.ID == 0)
                {
                    string message = "You must save the filter before it can be applied to the map." + Environment.NewLine + "Save Filter now?";
                    if (MessageBox.Show(this, message, "Filter Must be Saved", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                    if (!_FilterBuilderControl.Save())
                        return;
                }
                else if (_MapLayer.FilterBuilder.DataChanged)
                {
                    string message = "The saved filter has been modified. The new criteria will need to be saved before it can be applied to the map." + Environment.NewLine + Environment.NewLine + "Save Filter now?";
                    if (MessageBox.Show(this, message, "Save Changes?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                    if (!_FilterBuilderControl.Save())
                        return;
                }

                // The snapshot is taken after any save, so the ID is the saved one. The criteria
                // are cloned so later edits don't change the snapshot.
                _StartupFilterID = _MapLayer.FilterBuilder.ID;

                _StartupList = new BindingList<FilterCriteria>();
                foreach (FilterCriteria criteria in _MapLayer.FilterBuilder.CriteriaList)
                {
                    _StartupList.Add(criteria.Clone());
                }

                _StartupCriteriaString = _MapLayer.FilterBuilder.CriteriaString;

                // The context is captured here in the click handler, before the delegate is built,
                // so ApplyFilter gets this thread's context whatever thread runs the delegate.
                SynchronizationContext uiContext = SynchronizationContext.Current;
                using (LongProcessRunnerForm formLongProcess = new LongProcessRunnerForm(new System.Threading.ThreadStart(delegate() { _MapLayer.FilterBuilder.ApplyFilter(uiContext); }), "Applying filter..."))
                {
                    this.Cursor = Cursors.WaitCursor;
                    formLongProcess.ShowDialog(this);
                    this.Cursor = Cursors.Default;
                }

                // Marks success so that Cancel or the window's close box still returns OK to the
                // caller.
                _OverrideDialogResult = DialogResult.OK;
                _CurrentlyAppliedFilterID = _MapLayer.FilterBuilder.ID;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ApplySelectionButton_Click(object sender, EventArgs e)
        {
            // Append and Replace share this handler, and the clicked button decides the mode.
            // Exceptions are caught inside the delegate and shown against this form. The dialog
            // result is not changed.
            bool append = sender == _AppendSelectionButton;
            using (LongProcessRunnerForm formLongProcess = new LongProcessRunnerForm(new System.Threading.ThreadStart(delegate() { try { _MapLayer.FilterBuilder.ApplySelection(append); } catch (Exception ex) { ex.DisplayException(this); } }), "Applying selection to map..."))
            {
                this.Cursor = Cursors.WaitCursor;
                formLongProcess.ShowDialog(this);
                this.Cursor = Cursors.Default;
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // After a successful apply this returns OK, not Cancel.
            DialogResult = _OverrideDialogResult;
            Close();
        }

        private void CellRightClickSelect(object sender, EventArgs e)
        {
            // Cursor.Position is in screen coordinates. Each row rectangle is shifted by the
            // grid's location and then converted with the form's RectangleToScreen so the two can
            // be compared.
            Point cursorPosition = Cursor.Position;
            // Depends on the grid being the second child of the control's first child; a change to
            // that layout breaks this cast.
            DataGridView dataGridView = (DataGridView)_FilterBuilderControl.Controls[0].Controls[1]; //reference to DataGridView inside filter builder control
            foreach (DataGridViewRow gridRow in dataGridView.Rows)
            {
                Rectangle rowRectangle = dataGridView.GetRowDisplayRectangle(gridRow.Index, true);
                rowRectangle.X = rowRectangle.X + dataGridView.Location.X;
                rowRectangle.Y = rowRectangle.Y + dataGridView.Location.Y;
                rowRectangle = RectangleToScreen(rowRectangle);

                // The comparisons are strict, so edge pixels don't match. Rows that already have
                // selected cells are skipped, which keeps an existing multi-row selection. Only
                // the first matching row is selected.
                if (cursorPosition.X > rowRectangle.X && cursorPosition.X < rowRectangle.X + rowRectangle.Width && 
                    cursorPosition.Y > rowRectangle.Y && cursorPosition.Y < rowRectangle.Y + rowRectangle.Height && !gridRow.HasSelectedCells())
                {
                    dataGridView.ClearSelection();
                    gridRow.Selected = true;
                    dataGridView.CurrentCell = gridRow.Cells[0];
                    return;
                }
            }
        }

        private void FilterBuilderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Overrides whatever DialogResult the close path set, so the caller only sees OK or
            // Cancel.
            DialogResult = _OverrideDialogResult;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                Text = _MapLayer.DisplayName + " Filter Builder";

                // Binds the control to the layer's FilterBuilder, keeping the existing criteria
                // when the flag is true.
                _FilterBuilderControl.Initialize(_MapLayer.FilterBuilder, _DontClearCriteriaOnLoad);

                // FilterBuilder mode shows Apply, Append and Replace. All other modes show OK and
                // Cancel instead. Apply as Startup Filter appears only in UnsavedFilter mode.
                _OKButton.Visible = _FormMode != FormMode.FilterBuilder;
                _CancelButton.Visible = _FormMode != FormMode.FilterBuilder;
                _ApplyFilterButton.Visible = _FormMode == FormMode.FilterBuilder;
                _AppendSelectionButton.Visible = _FormMode == FormMode.FilterBuilder;
                _ReplaceSelectionButton.Visible = _FormMode == FormMode.FilterBuilder;
                _ApplyStartupFilterButton.Visible = _FormMode == FormMode.UnsavedFilter;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            // SelectFilter requires a loaded or saved filter, and ApplyForLegacy requires criteria
            // and first populates the legacy filter. The unsaved modes fall through and close with
            // OK at once.
            switch (_FormMode)
            {
                case FormMode.SelectFilter:
                    if (_MapLayer.FilterBuilder.ID == 0)
                    {
                        MessageBox.Show(this, "You must load an existing filter or create a new one.", "Select Filter", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    break;
                case FormMode.ApplyForLegacy:
                    if (_MapLayer.FilterBuilder.HasCriteria == false)
                    {
                        MessageBox.Show(this, "You must load a saved filter or add at least one criteria.", "Apply Filter Criteria", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    using (LongProcessRunnerForm formLongProcess = new LongProcessRunnerForm(new System.Threading.ThreadStart(delegate() { _MapLayer.FilterBuilder.PopulateFilter_LegacySync(); }), "Applying Filter Criteria"))
                    {
                        this.Cursor = Cursors.WaitCursor;
                        formLongProcess.ShowDialog(this);
                        this.Cursor = Cursors.Default;
                    }
                    break;
            }
            // Setting the override before Close means FormClosing reports OK.
            _OverrideDialogResult = DialogResult.OK;
            Close();
            return;
        }
        #endregion
        #region Private Enums
        /// <summary>
        /// FilterBuilder is the only mode that shows the apply and selection buttons.
        /// </summary>
        private enum FormMode
        {
            FilterBuilder = 1,
            SelectFilter = 2,
            ApplyForLegacy = 3,
            UnsavedFilter = 4,
            UnsavedFilterNonCrash = 5
        }
        #endregion
    }
}
