/*
 * Lets the user choose which paved-surface treatments are shown or hidden, storing the choice as a
 * list of hidden activity IDs in the strategy module settings. On load, the grid is filled from a
 * stored-procedure result. Each surface becomes a root category, each treatment a sub-category
 * under it, and each activity a checkbox property inside that. Checked means visible and is drawn
 * bold; the loader, the change handler and the show/hide-all menu all apply that font rule. Save
 * rebuilds the hidden list from the unchecked properties, persists the settings and closes, while
 * Cancel closes without touching them.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Linq;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.Controls;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Utils;
using VELVATEC.Roadsoft.Forms;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    internal partial class StrategyTreatmentVisibilityForm : RSLDCBaseForm
    {
        /// <summary>
        /// Shared with the caller: the loader reads it and Save rewrites its hidden list in place.
        /// The loader treats null as nothing hidden.
        /// </summary>
        private StrategyModuleSettings _UserSettings;

        public StrategyTreatmentVisibilityForm(StrategyModuleSettings settings)
        {
            InitializeComponent();
            _Cancel.Image = Shared.Properties.Resources.cancel;
            _Save.Image = Shared.Properties.Resources.accept;
            IncreaseDecreaseDefaultFont = -1;

            _UserSettings = settings;
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            // The change handler is attached only after the grid is filled, so it reacts to edits
            // made once the form is shown.
            this.Load += (o, e) =>
            {
                try
                {
                    PopulateSmartPropertyGrid();
                    _SmartPropertyGrid.PropertyChanged += _SmartPropertyGrid_PropertyChanged;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            };
        }

        /// <summary>
        /// Keeps an edited property's font in step with its checkbox: bold for true (visible),
        /// regular for false.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            Font f = new Font(_SmartPropertyGrid.Font, FontStyle.Regular);
            if ((bool)e.PropertyEnum.Property.Value.GetValue())
            {
                f = new Font(_SmartPropertyGrid.Font, FontStyle.Bold);
            }
            e.PropertyEnum.Property.Value.Font = f;
        }

        #region Event Handlers

        private void _Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _Save_Click(object sender, EventArgs e)
        {
            try
            {
                // The hidden list is rebuilt from scratch, so any ID that has no property in the
                // grid is dropped on save.
                _UserSettings.HiddenTreatments.Clear();
                PropertyEnumerator pe = _SmartPropertyGrid.FirstProperty;
                do
                {
                    // The enumerator is advanced before anything is read, so the very first entry,
                    // the first surface root category, is never examined.
                    pe.MoveNext();
                    int id = pe.Property.Id;

                    // Category entries carry no value and are skipped by the null check, and roots
                    // also have ID 0; only unchecked activity properties are recorded as hidden.
                    if (id > 0 && pe.Property.Value != null && !(bool)pe.Property.Value.GetValue())
                    {         
                        _UserSettings.HiddenTreatments.Add(id);
                    }
                } while (pe != _SmartPropertyGrid.LastProperty);

                // Settings are persisted before closing; if either step throws, the error is shown
                // and the form stays open.
                _UserSettings.Save();
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void SelectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAllProperties(true);
        }

        private void DeselectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAllProperties(false);
        }

        #endregion

        #region Private Methods

        private void PopulateSmartPropertyGrid()
        {
            _SmartPropertyGrid.Clear();
            PropertyEnumerator pe;

            // Rows are grouped by comparing each one to the previous row, so they must arrive
            // ordered by surface and then by treatment; an unsorted result would create repeated
            // categories.
            DataTable ptList = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_GetPavedSurfTreatments");

            if (ptList.Rows.Count > 0)
            {
                // Initialise first Surface and treatment (main and sub-category)
                DataRow firstRow = ptList.Rows[0];
                string currentSurface = firstRow["SurfaceType"].ToString();
                PropertyEnumerator surfaceProp = _SmartPropertyGrid.AppendRootCategory(0, currentSurface);

                string currentTreatment = firstRow["TreatmentType"].ToString();
                int activityType = int.Parse(firstRow["activitytype"].ToString());
                PropertyEnumerator treatmentProp = _SmartPropertyGrid.AppendSubCategory(surfaceProp, activityType, currentTreatment);

                // Populate the sub-categories
                foreach (DataRow row in ptList.Rows)
                {
                    // For the first row, both comparisons match the categories already created
                    // above, so nothing is duplicated.
                    if (currentSurface != row["SurfaceType"].ToString())
                    {
                        // Advance to the next surface
                        currentSurface = row["SurfaceType"].ToString();
                        surfaceProp = _SmartPropertyGrid.AppendRootCategory(0, currentSurface);
                        // Resetting the treatment forces a new sub-category under the new surface
                        // even when the name repeats. For example, rows (A, Seal) and (B, Seal)
                        // give a Seal sub-category under both A and B.
                        currentTreatment = null;
                    }
                    
                    if (currentTreatment != row["TreatmentType"].ToString())
                    {
                        // Advance to the next treatment
                        currentTreatment = row["TreatmentType"].ToString();
                        treatmentProp = _SmartPropertyGrid.AppendSubCategory(surfaceProp, activityType, currentTreatment);
                    }
          
                    bool visible = true;

                    // ActivityID is unboxed as Int16, so the column must hold a 16-bit integer or
                    // the cast throws.
                    if(_UserSettings != null && _UserSettings.HiddenTreatments.Contains((Int16)row["ActivityID"]))
                    {
                        visible = false;
                    }
                    // Checked (true) means visible; an activity starts unchecked only if its ID is
                    // in the saved hidden list.
                    pe = _SmartPropertyGrid.AppendManagedProperty(treatmentProp, (Int16)row["ActivityID"], row["Treatment"].ToString(), typeof(bool), visible, "");

                    // Add checkboxes
                    pe.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("checkbox");
                    pe.Property.Value.Look = new PropertyCheckboxLook();

                    // Add labels
                    pe.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                    // Add the treatmentid to the property's tag field for later retrieval
                    pe.Property.Tag = (short)row["ActivityID"];

                    // Visible property defaults to bold font
                    Font f = new Font(_SmartPropertyGrid.Font, FontStyle.Bold);
                    if (visible)
                    {
                        pe.Property.Value.Font = f;
                    }
                }
            }
            else
            {
                // With no rows, a single placeholder category is shown and Save is disabled, so
                // the save loop never runs over a grid without activities.
                _SmartPropertyGrid.AppendRootCategory(0, "No Active Treatments Found for Paved Surfaces");
                _Save.Enabled = false;
            }

            // The label column is fitted to the new content; ResizeEnd repeats this after the user
            // resizes the form.
            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.Refresh();
        }

        private void SetAllProperties(bool value)
        {
            // Uses the same bold-when-visible font rule as the loader and the change handler.
            Font f = new Font(_SmartPropertyGrid.Font, FontStyle.Regular);
            if (value)
            {
                f = new Font(_SmartPropertyGrid.Font, FontStyle.Bold);
            }

            // Layout is suspended so the grid is not laid out again after every value and font
            // change.
            _SmartPropertyGrid.SuspendLayout();
            // Walks every entry up to RightBound; category entries have no value and are left
            // alone.
            for (PropertyEnumerator pe = _SmartPropertyGrid.FirstProperty; pe != _SmartPropertyGrid.RightBound; pe = pe.MoveNext())
            {
                if (pe.Property.Value != null)
                {
                    pe.Property.Value.SetValue(value);
                    pe.Property.Value.Font = f;
                }             
            }
            _SmartPropertyGrid.ResumeLayout();
        }

        #endregion

        private void StrategyTreatmentVisibilityForm_ResizeEnd(object sender, EventArgs e)
        {
            _SmartPropertyGrid.AdjustLabelColumn();
        }
    }
}
