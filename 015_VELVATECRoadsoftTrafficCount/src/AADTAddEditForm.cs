/*
 * Shows a modal dialog for adding or editing one station AADT record in a property grid, and
 * reports whether the user saved it. The static AddAADT and EditAADT entry points build the form
 * in a mode. On load, the record is put into an edit session with BeginEdit, and its AADT, year
 * and source are bound to grid rows. Save validates by mode against a stored-procedure lookup of
 * existing years, then commits with AddEndEdit or EndEdit and closes with OK. Cancel deletes an
 * added record or rolls back an edit. The year captured at load lets edit validation skip the
 * duplicate check when the year is unchanged.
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
    internal partial class AADTAddEditForm : RSLDCBaseForm
    {
        /// <summary>
        /// Returns true only when the dialog closed with OK, which happens only after
        /// ValidateForAdd passes. The form is disposed when the using block ends. A null aadt is
        /// allowed, since PopulateAADTGrid then creates one.
        /// </summary>
        public static bool AddAADT(StationDataManager stationDataManager, StationAADT aadt)
        {
            bool saved = false;
            using (AADTAddEditForm aadtAddEditForm = new AADTAddEditForm(stationDataManager, aadt, AddEditMode.Add))
            {
                saved = aadtAddEditForm.ShowDialog(Form.ActiveForm) == DialogResult.OK;
            }
            return saved;
        }

        /// <summary>
        /// Follows the same flow as AddAADT, but in Edit mode. Here aadt must not be null, because
        /// PopulateAADTGrid calls BeginEdit on it without creating one.
        /// </summary>
        public static bool EditAADT(StationDataManager stationDataManager, StationAADT aadt)
        {
            bool saved = false;
            using (AADTAddEditForm aadtAddEditForm = new AADTAddEditForm(stationDataManager, aadt, AddEditMode.Edit))
            {
                saved = aadtAddEditForm.ShowDialog(Form.ActiveForm) == DialogResult.OK;
            }
            return saved;
        }

        /// <summary>
        /// Background colour for the required AADT and year rows in the grid.
        /// </summary>
        private readonly Color RequiredFldColor = Color.LightGoldenrodYellow;
        private StationDataManager StationDataManager { get; set; }
        private StationAADT _AADT = null;
        private AddEditMode _Mode = AddEditMode.Add;
        /// <summary>
        /// Year read at load, right after BeginEdit. ValidateForEdit compares against it to tell
        /// whether the user changed the year.
        /// </summary>
        private int _OriginalYear;

        /// <summary>
        /// Only stores state. The record is not put into an edit session or bound until Form_Load
        /// runs PopulateAADTGrid.
        /// </summary>
        private AADTAddEditForm(StationDataManager stationDataManager, StationAADT aadt, AddEditMode mode)
        {
            InitializeComponent();
            _CancelButton.Image = RS2Resources.cancel;
            _SaveButton.Image = RS2Resources.accept;
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            this.StationDataManager = stationDataManager;
            _AADT = aadt;
            _Mode = mode;
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                // In Add mode, Delete is called on the record only when the lookup finds no AADT
                // for its year and station. When one exists, the record is left as it is.
                if (_Mode == AddEditMode.Add)
                {
                    if (AverageYearExists(_AADT.AADTYear, _AADT.StationID) == false)
                    {
                        _AADT.Delete();
                    }
                }
                else
                {
                    _AADT.CancelEdit();
                }
                // Setting DialogResult before Close makes the static entry point return false, and
                // OnFormClosed also sees a non-OK result.
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                // Any failure, including a wrapped lookup error, is shown, and the dialog stays
                // open.
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Closing an edit by any route other than Save, such as the window's close button, rolls
        /// the pending changes back as Cancel does.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (_Mode == AddEditMode.Edit && DialogResult != DialogResult.OK && _AADT != null)
            {
                _AADT.CancelEdit();
            }
            base.OnFormClosed(e);
        }

        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                if (_Mode == AddEditMode.Edit)
                {
                    Text = "Edit AADT";
                }
                else
                {
                    Text = "Add AADT";
                }
                // Exceptions here, such as BeginEdit on a null record in Edit mode, are displayed.
                // The form still opens, holding only the rows added before the failure.
                PopulateAADTGrid();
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
        /// Calls dbo.TCOUNT_VerifyAADTYear with the year and station ID. Any returned row counts as
        /// an existing AADT, and no row counts as none. SQL and other errors are rethrown as
        /// TrafficCountException for the calling handler to display.
        /// </summary>
        private bool AverageYearExists(int year, int stationID)
        {
            try
            {
                System.Data.DataRow dr = DAL.Procs.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.TCOUNT_VerifyAADTYear"
                    , new object[] { "@year", year, "@StationID", stationID });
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

        private void PopulateAADTGrid()
        {
            if (_Mode == AddEditMode.Add)
            {
                if (_AADT == null)
                {
                    // A new record gets the current station's ID and the current calendar year.
                    _AADT = new StationAADT(StationDataManager.CurrentStation.ID, int.Parse(DateTime.Now.Year.ToString()));
                }
                // Added records are always stamped with this source text, while an edited record
                // keeps its own.
                _AADT.Source = "Traffic Count Module";
            }
            // BeginEdit opens the session that CancelEdit, EndEdit or AddEndEdit later closes, so
            // it must run before the grid can change any value.
            _AADT.BeginEdit();
            _OriginalYear = _AADT.AADTYear;

            // The order counter numbers the category 1 and the AADT, year and source rows 2 to 4.
            int order = 1;
            PropertyEnumerator aadtCategory = _SmartPropertyGrid.AppendRootCategory(order++, "AADT Specifics");
            aadtCategory.Property.Comment = "This section contains AADT information.";

            PropertyEnumerator aadt = _SmartPropertyGrid.AppendProperty(aadtCategory, order++, "AADT", _AADT, "AADTString", "The AADT that was calculated for this station.");
            // Only whole numbers are accepted for the AADT value.
            aadt.Property.Value.Validator = new PropertyValidatorIntegerOnly();
            aadt.Property.BackColor = RequiredFldColor;

            PropertyEnumerator aadtyear = _SmartPropertyGrid.AppendProperty(aadtCategory, order++, "AADT Year", _AADT, "AADTYearString", "The year that this AADT is for.");
            // Years from 1900 up to the current year are accepted. The upper bound is read once,
            // when the grid is built.
            aadtyear.Property.Value.Validator = new PropertyValidatorMinMaxEx(1900, DateTime.Now.Year);
            aadtyear.Property.BackColor = RequiredFldColor;

            // The source row has no validator and is not marked as required.
            PropertyEnumerator source = _SmartPropertyGrid.AppendProperty(aadtCategory, order++, "AADT Source", _AADT, "Source", "Where AADT originated.");
        }

        private bool ValidateForAdd()
        {
            // The test AADT > -1 lets zero through and rejects any negative value. For example, 0
            // passes, while -5 shows the negative-value message.
            if (_AADT.AADT > -1)
            {
                // The duplicate check runs before AddEndEdit, so this path never commits a second
                // AADT for a year already stored for this station.
                if (AverageYearExists(_AADT.AADTYear, _AADT.StationID) == false)
                {
                    _AADT.AddEndEdit();
                }
                else
                {
                    MessageBox.Show(this, "Only one AADT per year is allowed.  Please select another year or edit the AADT for this year.", "AADT", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            else
            {
                MessageBox.Show(this, "AADTs are not allowed to be negative.", "AADT", MessageBoxButtons.OK, MessageBoxIcon.Information);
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
            if (_AADT.AADT > -1)
            {
                // Example: a record loaded with year 2019 and saved as 2019 skips the lookup, so
                // its own stored row is not seen as a duplicate. If it is changed to 2020 while a
                // 2020 row exists, the save is rejected and the edit session stays open.
                if (_AADT.AADTYear != _OriginalYear && AverageYearExists(_AADT.AADTYear, _AADT.StationID))
                {
                    MessageBox.Show(this, "Only one AADT per year is allowed.  Please select another year or edit the AADT for this year.", "AADT", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                _AADT.EndEdit();
            }
            else
            {
                MessageBox.Show(this, "AADTs are not allowed to be negative.", "AADT", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Chosen by the static entry points. It sets the title, whether a new record may be
        /// created, and which validator and cancel path run.
        /// </summary>
        private enum AddEditMode { Add, Edit };
    }
}
