/*
 * Shows a modal dialog for adding or editing one station AWDT record in a property grid, and tells
 * the caller whether it was saved. AddAWDT and EditAWDT construct the form in a mode. Form_Load
 * opens an edit session on the record and binds its AWDT value and year to two grid rows. Save
 * checks that the value is not negative and that the station has no other AWDT for the chosen
 * year, using a stored-procedure lookup, then commits and closes with OK. Cancel deletes an added
 * record that has no stored year, or rolls an edit back. The year captured at load lets edit
 * validation skip the lookup when the year is unchanged.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.Properties;
using VELVATEC.Roadsoft.TrafficCount.OM;
using VisualHint.SmartPropertyGrid;
using RS2Resources = VELVATEC.Roadsoft.Shared.Properties.Resources;

namespace VELVATEC.Roadsoft.TrafficCount
{
    internal partial class AWDTAddEditForm : RSLDCBaseForm
    {
        /// <summary>
        /// Returns true only after ValidateForAdd passes and the dialog closes with OK. awdt may be
        /// null, in which case PopulateAWDTGrid creates a record for the current station.
        /// </summary>
        public static bool AddAWDT(StationDataManager stationDataManager, StationAWDT awdt)
        {
            bool saved = false;
            using (AWDTAddEditForm awdtAddEditForm = new AWDTAddEditForm(stationDataManager, awdt, AddEditMode.Add))
            {
                saved = awdtAddEditForm.ShowDialog(Form.ActiveForm) == DialogResult.OK;
            }
            return saved;
        }

        /// <summary>
        /// Edit mode needs a non-null awdt, because no record is created for it before BeginEdit.
        /// </summary>
        public static bool EditAWDT(StationDataManager stationDataManager, StationAWDT awdt)
        {
            bool saved = false;
            using (AWDTAddEditForm awdtAddEditForm = new AWDTAddEditForm(stationDataManager, awdt, AddEditMode.Edit))
            {
                saved = awdtAddEditForm.ShowDialog(Form.ActiveForm) == DialogResult.OK;
            }
            return saved;
        }

        /// <summary>
        /// Highlight colour for the two required rows.
        /// </summary>
        private readonly Color RequiredFldColor = Color.LightGoldenrodYellow;
        private StationDataManager StationDataManager { get; set; }
        private StationAWDT _AWDT = null;
        private AddEditMode _Mode = AddEditMode.Add;
        /// <summary>
        /// Year read right after BeginEdit. ValidateForEdit uses it to detect a changed year.
        /// </summary>
        private int _OriginalYear;

        /// <summary>
        /// Stores the manager, record and mode only. The grid is filled later, in Form_Load.
        /// </summary>
        private AWDTAddEditForm(StationDataManager stationDataManager, StationAWDT awdt, AddEditMode mode)
        {
            InitializeComponent();
            _CancelButton.Image = RS2Resources.cancel;
            _SaveButton.Image = RS2Resources.accept;
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            this.StationDataManager = stationDataManager;
            _AWDT = awdt;
            _Mode = mode;
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                // For an added record, Delete is called only when the lookup finds no AWDT for the
                // record's year and station.
                if (_Mode == AddEditMode.Add)
                {
                    if (AverageYearExists(_AWDT.AWDTYear, _AWDT.StationID) == false)
                    {
                        _AWDT.Delete();
                    }
                }
                else
                {
                    // Edit mode discards the changes made since BeginEdit.
                    _AWDT.CancelEdit();
                }
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                // Errors, including lookup failures, are reported, and the dialog remains open.
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Closing an edit by any route other than Save, such as the window's close button, rolls
        /// the pending changes back as Cancel does.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (_Mode == AddEditMode.Edit && DialogResult != DialogResult.OK && _AWDT != null)
            {
                _AWDT.CancelEdit();
            }
            base.OnFormClosed(e);
        }

        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                if (_Mode == AddEditMode.Edit)
                {
                    Text = "Edit AWDT";
                }
                else
                {
                    Text = "Add AWDT";
                }
                // A failure while filling the grid is shown, and the form still opens with the
                // rows added before it.
                PopulateAWDTGrid();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                bool valid = true;

                if (_Mode == AddEditMode.Edit)
                {
                    valid = ValidateForEdit();
                }
                else //AddEditMode.Add
                {
                    valid = ValidateForAdd();
                }
                //if validation passed, close with OK
                if (valid)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Runs dbo.TCOUNT_VerifyAWDTYear for the year and station. A returned row means an AWDT
        /// already exists for that year. Every failure is rethrown as TrafficCountException, which
        /// the button handlers display.
        /// </summary>
        private bool AverageYearExists(int year, int stationID)
        {
            try
            {
                System.Data.DataRow dr = DAL.Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.TCOUNT_VerifyAWDTYear"
                    , new object[] { "@year", year, "@StationID", stationID});
                return dr != null;
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                throw new TrafficCountException("Exception trying to validate the AADT Year.", sqlex);
            }
            catch (System.Exception ex)
            {
                throw new TrafficCountException("Exception trying to validate the AADT Year.", ex);
            }
        }

        private void PopulateAWDTGrid()
        {
            // A record is created only in Add mode when the caller passed none. It uses the
            // current station ID and the current year.
            if (_Mode == AddEditMode.Add && _AWDT == null)
            {
                _AWDT = new StationAWDT(StationDataManager.CurrentStation.ID, DateTime.Now.Year);
            }
            // BeginEdit must come before binding, so that a later EndEdit, AddEndEdit or
            // CancelEdit covers every grid change.
            _AWDT.BeginEdit();
            _OriginalYear = _AWDT.AWDTYear;

            // The category takes order 1, and the AWDT and year rows take 2 and 3.
            int order = 1;
            PropertyEnumerator awdtCategory = _SmartPropertyGrid.AppendRootCategory(order++, "AWDT Specifics");
            awdtCategory.Property.Comment = "This section contains AWDT information.";

            PropertyEnumerator awdt = _SmartPropertyGrid.AppendProperty(awdtCategory, order++, "AWDT", _AWDT, "AWDTString", "The AWDT that was calculated for this station.");
            // Only whole numbers are accepted for the value.
            awdt.Property.Value.Validator = new PropertyValidatorIntegerOnly();
            awdt.Property.BackColor = RequiredFldColor;

            PropertyEnumerator awdtyear = _SmartPropertyGrid.AppendProperty(awdtCategory, order++, "AWDT Year", _AWDT, "AWDTYearString", "The year that this AWDT is for.");
            // The year must lie between 1900 and the current year, which is read when the grid is
            // built.
            awdtyear.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            awdtyear.Property.BackColor = RequiredFldColor;
        }

        private bool ValidateForAdd()
        {
            // Zero passes this test and any negative value fails. For example, an AWDT of -1 shows
            // the negative-value message.
            if (_AWDT.AWDT > -1)
            {
                if (AverageYearExists(_AWDT.AWDTYear, _AWDT.StationID) == false)
                {
                    // Commits only after confirming there is no stored AWDT for this station and
                    // year.
                    _AWDT.AddEndEdit();
                }
                else
                {
                    MessageBox.Show(this, "Only one AWDT per year is allowed.  Please select another year or edit the AWDT for this year.", "AWDT", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(this, "AWDTs are not allowed to be negative.", "AWDT", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Edit mode runs the duplicate-year check only when the year was changed, and commits as
        /// long as the value is not negative.
        /// </summary>
        private bool ValidateForEdit()
        {
            if (_AWDT.AWDT > -1)
            {
                // Example: a record loaded as 2018 and saved as 2018 makes no lookup. If it is
                // changed to 2021 while a 2021 row exists, the save is refused and the edit
                // session stays open.
                if (_AWDT.AWDTYear != _OriginalYear && AverageYearExists(_AWDT.AWDTYear, _AWDT.StationID))
                {
                    MessageBox.Show(this, "Only one AWDT per year is allowed.  Please select another year or edit the AWDT for this year.", "AWDT", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                _AWDT.EndEdit();
            }
            else
            {
                MessageBox.Show("AWDTs are not allowed to be negative.", "AWDT", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set by AddAWDT or EditAWDT. It selects the title, whether a record may be created, the
        /// validator and the cancel behaviour.
        /// </summary>
        private enum AddEditMode { Add, Edit };
    }
}
