/*
 * Runs a traffic-count export from a WinForms dialog. The user picks a date range, a
 * storage-responsibility flag and an output folder, and the Export button runs the work on a
 * background thread. ExportHPMSData reads TCOUNT_HPMS_GetExportData and writes one summary CSV
 * line per row. It then calls CreateStorageFile, which reads TCOUNT_HPMS_GetStorageData, packs
 * interval counts into blocks of 96 quarter-hour slots, inserts each block into
 * TCOUNT_HPMS_Storage, reads the rows back into a second CSV and drops the table. Grid edits are
 * copied into private fields by the PropertyChanged handler, and ValidateExportCriteria must set
 * _Path before either file is written; a successful export leaves the summary file in _FilePath
 * for UploadData to post.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.Properties;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// Dialog built from an owner name, map version, FIPS code and jurisdiction type; these four
    /// values stay fixed for its lifetime and feed the CSV columns, file names, county lookup and
    /// upload fields.
    /// </summary>
    public class ExportHPMSForm : RSLDCBaseForm
    {
        #region Enums and Structs

        /// <summary>
        /// Property IDs for the grid rows. They are negative so they cannot collide with the root
        /// category, which LoadSmartPropertyGrid appends with ID 0; the handlers match events
        /// against these values cast to int.
        /// </summary>
        private enum DataFields
        {
            BeginDate = -1,
            EndDate = -2,
            Notice = -3,
            Email = -4,
            Comments = -5,
            FilePath = -6,
        }

        /// <summary>
        /// One row of the summary export, copied from a TCOUNT_HPMS_GetExportData result row and
        /// turned into a CSV line by csvAdd.
        /// </summary>
        private struct ExportData
        {
            public int ADT;
            public DateTime ADTDate;
            public int AADT;
            public System.Int16 AADTYear;
            public decimal Factor;
            public DateTime BasedOnADT;
            public int StationPRNo;
            public string StationPRName;
            public decimal StationMP;
            public string Duration;
            public decimal Cmcl;
            public int StationID;

            /// <summary>
            /// Each column is unboxed with a direct cast, which needs the boxed value to be exactly
            /// that type. A DBNull, or for example an Int32 in the AADTYear column, throws
            /// InvalidCastException, which reaches the export's catch block.
            /// </summary>
            public ExportData(DataRow R)
            {
                ADT = (int)R["ADT"];
                ADTDate = (DateTime)R["ADTDate"];
                AADT = (int)R["AADT"];
                AADTYear = (System.Int16)R["AADTYear"];
                Factor = (decimal)R["Factor"];
                BasedOnADT = (DateTime)R["BasedOnADT"];
                StationPRNo = (int)R["StationPRNo"];
                StationPRName = (string)R["StationPRName"];
                StationMP = (decimal)R["StationMP"];
                Duration = (string)R["Duration"];
                // The commercial value is read from the "Commercial" column and the station ID
                // from "ID", so these field names do not match the result-set column names.
                Cmcl = (decimal)R["Commercial"];
                StationID = (int)R["ID"];
            }
        }

        /// <summary>
        /// One interval count from TCOUNT_HPMS_GetStorageData. CreateStorageFile keeps the open
        /// block's first row as a StorageData and passes it by value to StorageInsert, so changes
        /// StorageInsert makes to its copy do not reach the caller.
        /// </summary>
        private struct StorageData
        {
            public int County;
            public string RestOfCtlSection;
            public decimal CtlSectionMP;
            public string StationNumber;
            public int PRNo;
            public string PR_MP;
            public DateTime CountDate;
            public int DayOfWk;
            public string Direction;
            public string LaneOfTravel;
            public string CountType;
            public string CountHour;
            public string ConstrCode;
            public string MachineNumber;
            public int hr15;
            public int TrafficCount;
            public int totHrsInBlk;
            public string interval;

            public StorageData(DataRow R)
            {
                // County, control section and control-section milepoint are not read from the row.
                // They start blank, and the county actually stored comes from the CountyCode
                // argument of StorageInsert.
                County = 0;
                RestOfCtlSection = String.Empty;
                CtlSectionMP = 0;
                
                // A null station ID becomes an empty string; the other columns cast here are
                // required, and a DBNull in any of them would throw.
                if (R["UserStationID"] is System.DBNull)
                {
                    StationNumber = "";
                } else
                {
                    StationNumber = (string)R["UserStationID"];
                }
                PRNo = (int)R["StationPRNo"];
                PR_MP = R["StationMP"].ToString();
                // Drops the decimal point and keeps exactly three digits after it, so a formatted
                // milepoint of 12.3450 becomes 12345. The text must contain a '.' followed by at
                // least three digits, or Substring throws. Block detection compares this string,
                // so milepoints that differ only after the third decimal count as one location.
                PR_MP = PR_MP.Substring(0, PR_MP.IndexOf('.', 0)) + PR_MP.Substring(PR_MP.IndexOf('.', 0) + 1, 3);
                TrafficCount = (int)R["TrafficCount"];
                // Date and day of week go through ToString and Parse, so these columns may hold
                // typed values or text in the current culture's format.
                CountDate = DateTime.Parse(R["CountDate"].ToString());
                DayOfWk = int.Parse(R["DayOfWk"].ToString());
                Direction = (string)R["Direction"];
                LaneOfTravel = (string)R["LaneOfTravel"];
                CountType = String.Empty;
                // CountHour is expected as four HHMM digits. CreateStorageFile compares it with
                // "0000", parses it as an integer, and for 15-minute data splits it into hour and
                // minute substrings.
                CountHour = R["CountHour"].ToString();
                ConstrCode = String.Empty;
                MachineNumber = String.Empty;
                // hr15 selects how CreateStorageFile maps the row into the 96-slot array: 1 or 4
                // place one count per hour, 2 or 3 use the minutes, and any other value writes
                // slot 0.
                hr15 = int.Parse(R["hr15"].ToString());
                totHrsInBlk = 0;
                interval = R["interval"].ToString();
            }
        }

        #endregion

        #region Constants & Fields
        private const string RESPONSIBLE = "You accepted responsibility for the 3 year storage requirement.";
        private const string NOT_RESPONSIBLE = "You have chosen to NOT be responsible for the 3 year storage requirement.  JALLETEC can do so if your data meets their requirements.";
        private const string CREATE_ADT = "No data found for date range.  Do you need to create ADTs?";
        private const string SUCCESSFUL = "Export completed successfully.  Output is located in: ";
        /// <summary>
        /// Appended after CREATE_ADT in the warning ExportHPMSData shows when the date range
        /// returns no rows.
        /// </summary>
        private const string REQUIREMENT = "Counts included in an export are:  24 hour duration or greater, actual, and ADT is created and falls within the user defined date range";
        /// <summary>
        /// Seventeen leading column names for the storage CSV, in the order csvAddStorage writes
        /// them; the Interval column receives the hr15 value.
        /// </summary>
        private const string OUTPUT_HEADERS = "Co,cs_,Milepoint,stat,PR, PR Mpt,Year,Month,Day,Day of Week,Dir,Lane Number,Count Type,Start Hour,CnstrCode,Machine Number,Interval,";
        /// <summary>
        /// Quarter-hour slot names in cnt-array order: h0a, h0b and h0c are cnt[0] to cnt[2], h1 is
        /// cnt[3], four per hour, ending with h24 as cnt[95]. hN is the slot that ends at hour N,
        /// which matches the index formula in CreateStorageFile.
        /// </summary>
        private const string COUNTS_1 =
            "h0a,h0b,h0c,h1,h1a,h1b,h1c,h2,h2a,h2b,h2c,h3,h3a,h3b,h3c,h4,h4a,h4b,h4c,h5,h5a,h5b,h5c,h6,h6a,h6b,h6c,h7,h7a,h7b,h7c,h8,h8a,h8b,h8c,h9,";
        private const string COUNTS_2 =
            "h9a,h9b,h9c,h10,h10a,h10b,h10c,h11,h11a,h11b,h11c,h12,h12a,h12b,h12c,h13,h13a,h13b,h13c,h14,h14a,h14b,h14c,h15,h15a,h15b,h15c,h16,h16a,h16b,h16c,h17,h17a,h17b,h17c,h18,";
        private const string COUNTS_3 =
            "h18a,h18b,h18c,h19,h19a,h19b,h19c,h20,h20a,h20b,h20c,h21,h21a,h21b,h21c,h22,h22a,h22b,h22c,h23,h23a,h23b,h23c,h24,mo0,da0,hrs,filler1";
        /// <summary>
        /// Full storage header: the 17 leading names, the 96 slot names, then names for block
        /// month, block day, total hours and a filler.
        /// </summary>
        private const string CSV_DETAILS_HEADER =
            OUTPUT_HEADERS + COUNTS_1 + COUNTS_2 + COUNTS_3;
        /// <summary>
        /// Do not change the field order, UploadData expects it to be this way.
        /// </summary>
        private const string CSV_HEADER = "ADT,ADTDate,AADT,AADTyear,Factor,ADTdateCalc,PRNo,PRName,MP,Duration,Commercial,Jurisdiction,FWVersion,FIPScode,UserResponsibility";

        private const string POST_TEST_URL = "https://traffic-upload.example/ws_ntfa/api/File";
        /// <summary>
        /// UploadData posts the exported file to the address held in this constant.
        /// </summary>
        private const string POST_LIVE_URL = "";

        /// <summary>
        /// Owner name. It is written into each summary row as Jurisdiction, sent as the upload
        /// source, and built into both file names; spaces are removed only in the summary file's
        /// name.
        /// </summary>
        private string _Owner;
        /// <summary>
        /// Map version, written as the FWVersion column of each summary row.
        /// </summary>
        private string _FWmapVer;
        /// <summary>
        /// FIPS code. It is written as the FIPScode column and used by CreateStorageFile to look up
        /// the county code, matched against FIPSCO for counties and FIPSCODE for municipalities.
        /// </summary>
        private int _FipsCode;
        private FWJurisdictionType _FipsType;
        /// <summary>
        /// Date range passed to both stored procedures. LoadSmartPropertyGrid sets it to the
        /// current calendar year, and PropertyChanged replaces either end when the user edits it.
        /// </summary>
        private DateTime _BegDate;
        private DateTime _EndDate;
        /// <summary>
        /// Storage-responsibility choice from the Notice row, written as the UserResponsibility
        /// column; it starts as true.
        /// </summary>
        private bool _UserIntent;
        private string _Email;
        private string _Comments;
        /// <summary>
        /// File that UploadData sends. It is set by a successful export or by the grid's browse
        /// button, whichever ran last.
        /// </summary>
        private string _FilePath;
        /// <summary>
        /// Trimmed export folder captured by ValidateExportCriteria. Both CSV writers build their
        /// paths from it, so it must be set before ExportHPMSData runs.
        /// </summary>
        private string _Path;
        /// <summary>
        /// True while ToggleFormControls has the controls disabled.
        /// </summary>
        private bool _isBizzy;

        #endregion

        #region Constructors

        /// <summary>
        /// The four arguments are kept in fields for the export and the upload; nothing is checked
        /// here.
        /// </summary>
        public ExportHPMSForm(string owner, string fwMapVer, int fipsCode, FWJurisdictionType fipsType)
        {
            InitializeComponent();

            // Button images are assigned here from the shared and traffic-count resource sets
            // rather than in InitializeComponent.
            _BrowseFolderButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.folder_find;
            _ExportButton.Image = global::VELVATEC.Roadsoft.TrafficCount.Properties.Resources.ExportFromDatabase_16x16;
            _CancelButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _SubmitButton.Image = global::VELVATEC.Roadsoft.TrafficCount.Properties.Resources.database_lightning;

            // These two grid events are wired here, while PropertyChanged is wired in
            // InitializeComponent.
            _SmartPropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
            _SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _Owner = owner;
            _FWmapVer = fwMapVer;
            _FipsCode = fipsCode;
            _FipsType = fipsType;

            // Runs after the grid style and the constructor arguments are set, and fills _BegDate,
            // _EndDate and _UserIntent with their defaults.
            LoadSmartPropertyGrid();
        }

        #endregion

        #region Events

        /// <summary>
        /// Lets the user pick the export folder. The dialog starts at the folder typed in the combo
        /// box or, when that is blank, the user's Personal (My Documents) folder. A cancel or an
        /// empty selection leaves the combo text unchanged.
        /// </summary>
        private void _BrowseFolderButton_Click(object sender, EventArgs e)
        {
            try
            {
                string filePath = String.Empty;
                //suggest to user to use saved backup directory
                //display file browse window

                using (FolderBrowserDialog fileBrwDlg = new FolderBrowserDialog())
                {
                    fileBrwDlg.Description = @"Select a folder to save the Export to:";                    

                    string currentPath = _PathComboBox.Text;
                    if (String.IsNullOrEmpty(currentPath))
                    {
                        currentPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    }

                    fileBrwDlg.SelectedPath = currentPath;
                    fileBrwDlg.ShowNewFolderButton = true;

                    //if cancel returned, do nothing and return...
                    if (fileBrwDlg.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    filePath = fileBrwDlg.SelectedPath;
                }

                if (String.IsNullOrEmpty(filePath))
                {
                    return;
                }

                _PathComboBox.Text = filePath;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _BrowseFileButton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closing with DialogResult.Cancel lets a caller using ShowDialog tell a cancel apart from
        /// other outcomes.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

       
        /// <summary>
        /// Validates the inputs and disables the form. It then runs ExportHPMSData on a thread-pool
        /// thread through the delegate's BeginInvoke; UI work from that thread is sent back with
        /// DoOnUIThread.
        /// </summary>
        private void _ExportButton_Click(object sender, EventArgs e)
        {
            // Validate the Export Criteria before attempting to export.
            if (!this.ValidateExportCriteria())
            {
                return;
            }

            // The progress helper is positioned from the form's Bottom. ExportHPMSData hides it,
            // and the completion callback disposes it on the UI thread.
            ProgressHelper progHelper = new ProgressHelper("Export Started...", this.Bottom);

            // Create a anon method to invoke
            bool exportSuccess = false;
            // Both delegates capture exportSuccess: the worker sets it, and the completion
            // callback reads it after the worker has finished.
            MethodInvoker onTiggerMethod = delegate ()
            {
                try
                {
                    // An exception from the summary or storage file is caught here, so it is shown
                    // to the user instead of escaping the worker thread; the controls are
                    // re-enabled here and again in the completion callback.
                    exportSuccess = this.ExportHPMSData(progHelper);
                }
                catch (Exception ex)
                {
                    //re-enable the form controls...
                    this.DoOnUIThread(delegate ()
                    {
                        this.ToggleFormControls(true);
                        ex.DisplayException(this);
                    });
                }
            };

            //called when async method has completed
            AsyncCallback completedCallback = delegate (IAsyncResult ar)
            {
                // Update the UI
                this.DoOnUIThread(delegate ()
                {
                    // The callback runs after the worker delegate returns, whether the export
                    // succeeded, found no rows or was caught throwing.
                    progHelper.Dispose();
                    ToggleFormControls(true);
                    if (exportSuccess)
                    {
                        _isBizzy = false;
                    }
                });
            };

            // Controls are disabled before the worker starts, so a second click cannot start an
            // overlapping export.
            this.ToggleFormControls(false);
            onTiggerMethod.BeginInvoke(completedCallback, null);
        }

        /// <summary>
        /// Copies each edited grid value into its backing field, matched by property ID. Values are
        /// read from DisplayString, so the dates are parsed back with Convert.ToDateTime under the
        /// current culture.
        /// </summary>
        private void _SmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyEnum.Property.Id == (int)DataFields.BeginDate)
            {
                _BegDate = Convert.ToDateTime(e.PropertyEnum.Property.Value.DisplayString);
            }

            if (e.PropertyEnum.Property.Id == (int)DataFields.EndDate)
            {
                _EndDate = Convert.ToDateTime(e.PropertyEnum.Property.Value.DisplayString);
            }

            if (e.PropertyEnum.Property.Id == (int)DataFields.Notice)
            {
                // Only the exact text "False" clears the flag; any other display text sets it.
                if (e.PropertyEnum.Property.Value.DisplayString == @"False")
                {
                    _UserIntent = false;
                }
                else
                {
                    _UserIntent = true;
                }
            }

            if (e.PropertyEnum.Property.Id == (int)DataFields.Email)
            {
                _Email = e.PropertyEnum.Property.Value.DisplayString;
            }

            if (e.PropertyEnum.Property.Id == (int)DataFields.Comments)
            {
                _Comments = e.PropertyEnum.Property.Value.DisplayString;
            }
        }

        /// <summary>
        /// Relabels any in-place button the grid shows as "Browse" and leaves other in-place
        /// controls alone.
        /// </summary>
        void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                if (e.InPlaceCtrl as PropInPlaceButton != null)
                {
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Browse";
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Handles a button click on any grid row by opening a CSV file picker. The chosen file
        /// becomes _FilePath and is written into the FilePath grid row, which makes it the file
        /// UploadData sends.
        /// </summary>
        private void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {            
            try
            {
                //fires when user clicks on any of the cells with button in any group

                using (OpenFileDialog fileOpenDlg = new OpenFileDialog())
                {
                    string filename = _PathComboBox.Text.Trim();

                    // The combo box usually holds a folder, and Path.GetDirectoryName removes its
                    // last segment, so C:\Exports opens the dialog in C:\. The file name is filled
                    // in only when the text names an existing file.
                    if (!String.IsNullOrEmpty(filename))
                    {
                        // Set the File Download Dialog to the directory in the filename textbox.
                        fileOpenDlg.InitialDirectory = Path.GetDirectoryName(filename);
                        if (File.Exists(filename))
                        {
                            fileOpenDlg.FileName = Path.GetFileName(filename);
                        }
                    }

                    fileOpenDlg.Title = @"Browse For Traffic Count File";
                    fileOpenDlg.Filter = @"Comma Separated File (*.csv)|*.csv";
                    fileOpenDlg.FilterIndex = 1;

                    //if cancel returned, do nothing and return...
                    if (fileOpenDlg.ShowDialog(this) == DialogResult.Cancel) { return; }

                    _FilePath = fileOpenDlg.FileName;
                }

                // An empty name has already cleared _FilePath; this return only skips updating the
                // grid row.
                if (String.IsNullOrEmpty(_FilePath)) { return; }

                _SmartPropertyGrid.FindProperty((int)DataFields.FilePath).Property.Value.SetValue(_FilePath);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Upload errors, including failures inside FormUpload, are shown in a dialog and leave the
        /// form open.
        /// </summary>
        private void _SubmitButton_Click(object sender, EventArgs e)
        {

            try
            {
              this.UploadData();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }


        #endregion

        #region Member Methods

        /// <summary>
        /// MailAddress throws on null, empty or malformed input, which maps to false. Requiring
        /// Address to equal the input also rejects surrounding spaces and forms with a display name
        /// in angle brackets.
        /// </summary>
        bool IsValidEmailString(string email)
        {
            try
            {
                System.Net.Mail.MailAddress Tmp = new System.Net.Mail.MailAddress(email);
                return (Tmp.Address == email);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the root category and three editable rows: begin date, end date and the storage
        /// notice. The defaults set here stay in effect when the user never edits a row, because
        /// PropertyChanged fires only on a change.
        /// </summary>
        private void LoadSmartPropertyGrid()
        {
            // The default range is the whole current calendar year, January 1 through December 31.
            _BegDate = new DateTime(DateTime.Now.Year, 1, 1);
            _EndDate = new DateTime(DateTime.Now.Year, 12, 31);

            
            // A PropertyGridEnumerator to automaticly build the grid
            PropertyEnumerator rootEnumerator;

            // Create the Root Category
            rootEnumerator = _SmartPropertyGrid.AppendRootCategory(0, "Traffic Count Export");
            rootEnumerator.Property.Comment = "Information needed to generate an export and upload of traffic data.";

            _SmartPropertyGrid.AppendManagedProperty(rootEnumerator, (int)DataFields.BeginDate, "Begin Date", typeof(DateTime), _BegDate, "Begin date of data to be selected");
            _SmartPropertyGrid.AppendManagedProperty(rootEnumerator, (int)DataFields.EndDate, "End Date", typeof(DateTime), _EndDate, "End date of data to be selected");
            // _UserIntent is set before the Notice row is appended, so the row shows true as its
            // starting value.
            _UserIntent = true;
            PropertyEnumerator data001 = _SmartPropertyGrid.AppendManagedProperty(rootEnumerator, (int)DataFields.Notice, "I accept storage responsiblity.", typeof(bool), _UserIntent, "");
            data001.Property.Comment = "NOTICE:  ALL data to be exported MUST be held for 3 YEARS.  \nBy selecting True, I confirm that I take responsiblity for that data storage and possible later retrieval.";

            _SmartPropertyGrid.AdjustLabelColumn();
        }

        /// <summary>
        /// Enables or Disables the controls on the form based on the state passed in.
        /// Used to disble the form controls while the Report is building.
        /// </summary>
        /// <param name="enabled">Whether or not to disable the controls.</param>
        private void ToggleFormControls(bool enabled)
        {
            // Verify whether the form was closed or if it's in the process of closing.
            if (this.IsDisposed || this.Disposing) return;

            // Access the form's thread via delegate, this is required by WinForms.
            this.DoOnUIThread(delegate
            {
                // Wrapped in DoOnUIThread because the export worker reaches this method as well as
                // the UI thread; _isBizzy is kept as the inverse of the enabled state.
                this.Cursor = enabled ? Cursors.Default : Cursors.WaitCursor;
                _SmartPropertyGrid.Enabled = enabled;
                _PathComboBox.Enabled = enabled;
                _BrowseFolderButton.Enabled = enabled;
                _ExportButton.Enabled = enabled;
                _CancelButton.Enabled = enabled;
                _SubmitButton.Enabled = enabled;
                _isBizzy = !enabled;
            });
        }

        /// <summary>
        /// Returns false when the path is blank, when the user declines to create a missing folder,
        /// or when checking or creating the folder throws. It also stores the trimmed path in
        /// _Path, which both export writers depend on.
        /// </summary>
        private bool ValidateExportCriteria()
        {

            // Check for any missing inputs.
            if (ValidityCheckofExport_BadParameters()) return false;

            string path = _PathComboBox.Text.Trim();
            _Path = _PathComboBox.Text.Trim();

            try
            {
                //make sure path is valid/exists
                if (!Directory.Exists(path))
                {
                    // A missing folder is created only after the user answers Yes; a creation
                    // error is shown and stops the export.
                    if (MessageBox.Show(this, "Selected path does not exist.  Create it?", "Export Traffic Count Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) { return false; }

                    Directory.CreateDirectory(path);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Returns true when a parameter is bad, the reverse of ValidateExportCriteria's result;
        /// only the export path is checked.
        /// </summary>
        private bool ValidityCheckofExport_BadParameters()
        {
            bool retVal = false;

            if (String.IsNullOrEmpty(_PathComboBox.Text.Trim()))
            {
                MessageBox.Show(this, "Export Path cannot be blank.", "Path is Missing",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Export the data to a csv file.
        /// </summary>
        /// <exception cref="Exception">Lets the caller deal with the exception, if any.</exception>
        /// <returns>Whether or not the export was completed successfully.</returns>
        private bool ExportHPMSData(ProgressHelper helper)
        {
            // The header and each data line are joined with Environment.NewLine, so no newline
            // follows the last row.
            string csv = CSV_HEADER;

            // This query and the storage query take the same _BegDate and _EndDate, so the two
            // files cover the same range.
            using (DataTable dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_HPMS_GetExportData",
                                                                "@BegDate", _BegDate, "@EndDate", _EndDate))
            {
                // With no rows, neither file is written, the user is told to create ADTs, and the
                // method returns false.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        // Add each row from the dataTable to the CSV 'file'
                        ExportData data = new ExportData(row);
                        csv += System.Environment.NewLine + csvAdd(data);
                    }

                    // Month, day and year are not zero-padded, so March 5 appears as 3_5 before
                    // the year.
                    string FN_date = _BegDate.Month.ToString() + "_" + _BegDate.Day.ToString() + "_" + _BegDate.Year.ToString() +
                        "_to_" + _EndDate.Month.ToString() + "_" + _EndDate.Day.ToString() + "_" + _EndDate.Year.ToString();

                    string FileName = "TrafCnt" + _Owner + "_" + FN_date + ".csv";
                    // Spaces are removed from the whole name, so an owner of "Some Owner" gives a
                    // name starting TrafCntSomeOwner_.
                    FileName = FileName.Replace(" ", String.Empty);
                    string filePath = Path.Combine(_Path, FileName);

                    // WriteAllText overwrites an existing file, so exporting the same owner and
                    // range again replaces the earlier file.
                    File.WriteAllText(filePath, csv);
                    // The storage file is written after the summary file. If it throws, the
                    // summary file stays on disk, but the method does not return true and
                    // _FilePath is not updated.
                    CreateStorageFile();

                    this.DoOnUIThread(delegate
                    {
                        helper.Hide();
                        MessageBox.Show(SUCCESSFUL + _Path, @"Export Complete",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Setting _FilePath here makes the new summary file the one UploadData sends.
                    _FilePath = filePath;
                    }); 
                    return true;
                }

                this.DoOnUIThread(delegate
                {
                    helper.Hide();
                    MessageBox.Show(this, CREATE_ADT + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine + REQUIREMENT + System.Environment.NewLine, @"Unable to Create Export",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                });
                return false;
            }
        }

        /// <summary>
        /// Builds one summary line in CSV_HEADER order: eleven values from the row, then owner, map
        /// version, FIPS code and the responsibility flag. Values are written unquoted with default
        /// ToString formatting, so a comma inside a name shifts the columns that follow, and dates
        /// use the current culture's format.
        /// </summary>
        private string csvAdd(ExportData E)
        {
            string R = string.Empty;
            //--------------------------
            R += E.ADT.ToString() +
              "," + E.ADTDate.ToString() +
              "," + E.AADT.ToString() +
              "," + E.AADTYear.ToString() +
              "," + E.Factor.ToString() +
              "," + E.BasedOnADT.ToString() +
              "," + E.StationPRNo.ToString() +
              "," + E.StationPRName +
              "," + E.StationMP.ToString() +
              "," + E.Duration +
              "," + E.Cmcl.ToString() +
              "," + _Owner +
              "," + _FWmapVer +
              "," + _FipsCode.ToString() +
              "," + _UserIntent.ToString();

            return R;

        }

        /// <summary>
        /// Create file to be store by the inventory group
        /// </summary>
        /// <exception cref="Exception">Lets the caller deal with the exception, if any.</exception>
        private void CreateStorageFile()
        {
            // Runs on the export worker after the summary file is written. Blocks are found by
            // comparing each row with the open block's first row, so one location's rows for a day
            // must arrive together to form one block.
            string csv = CSV_DETAILS_HEADER;

            using (DataTable dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_HPMS_GetStorageData",
                                                                "@BegDate", _BegDate, "@EndDate", _EndDate))
            {
                if (dt.Rows.Count > 0)
                {
                    // total_hrs adds up the hours of the current location across its daily blocks;
                    // IsFirstRow means that location's first block has not been closed yet.
                    int total_hrs = 0;
                    int SaveBlkMonth;
                    int SaveBlkDay;
                    bool IsFirstRow = true;
                    // cnt holds the open block's 96 quarter-hour counts. It is zeroed after each
                    // insert, so slots with no row are stored as 0.
                    int[] cnt = new int[96];
                    int indx = 0;
                    // -1 means no county was found; that value is still passed to each insert.
                    int CountyCode = -1;

                    //method to get jurisdiction from fipscode

                    if (_FipsType == FWJurisdictionType.County)
                    {
                        // County jurisdictions match FIPSCO and municipal ones match FIPSCODE; for
                        // any other jurisdiction type neither query runs. Only the first CoCode
                        // returned is used.
                        using (DataTable dt2 = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                            "SELECT distinct CoCode FROM [zlkFW_FIPS] WHERE FIPSCO = @FipsCode", "@FipsCode", _FipsCode))
                        {
                            if (dt2.Rows.Count != 0)
                            {
                                CountyCode = (int)dt2.Rows[0]["CoCode"];
                            }
                        }
                    }
                    if (_FipsType == FWJurisdictionType.Muni)
                    {
                        using (DataTable dt2 = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                            "SELECT distinct CoCode FROM [zlkFW_FIPS] WHERE FIPSCODE = @FipsCode", "@FipsCode", _FipsCode))
                        {
                            if (dt2.Rows.Count != 0)
                            {
                                CountyCode = (int)dt2.Rows[0]["CoCode"];
                            }
                        }
                    }

                    // A missing county code brings a warning but does not stop the export.
                    if (CountyCode == -1)
                    {
                        MessageBox.Show("Export will be created, but county code could not be determined.", "County Code Invalid", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // Called before any insert. The rows StorageInsert adds are later read back
                    // from TCOUNT_HPMS_Storage, and that table is then dropped.
                    DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_HPMS_CreateStorageTable ");

                    // L is the open block's first row and supplies all non-count columns of the
                    // row that gets inserted.
                    StorageData L = new StorageData (dt.Rows[0]);

                    // A "0000" row closes the previous day, so its block is dated one day earlier.
                    // StorageInsert later turns the hour into "2400" and moves the day of week
                    // back to match.
                    if (L.CountHour == "0000")
                    {
                        DateTime date = L.CountDate.AddDays(-1);
                        L.CountDate = date.Date;     //it's a dateTime object
                    }

                    // Block month and day come from the location's first block and change only
                    // when the location changes, so all rows for one location get the same MoOfBlk
                    // and DayOfBlk.
                    SaveBlkMonth = L.CountDate.Month;
                    SaveBlkDay = L.CountDate.Day;
                    // savehrs holds the last row's hour as HHMM, with "0000" stored as 2400, so
                    // savehrs / 100 is the hour the block ended on.
                    int savehrs = int.Parse (L.CountHour);
                    

                    // The first row is compared with L, which was built from that same row, so it
                    // never closes a block.
                    foreach (DataRow row in dt.Rows)
                    {
                        StorageData B = new StorageData (row);

                        // A row starts a new block when the route number or milepoint changes, or
                        // when the date changes on a row that is not a "0000" row. A "0000" row
                        // closes the previous day, so it stays in the open block. For example, a
                        // 2024-05-02 "0000" row stays with the 2024-05-01 block, but 2024-05-02
                        // "0100" starts a new block.
                        if ((B.CountDate != L.CountDate && B.CountHour != "0000") || B.PRNo != L.PRNo || B.PR_MP != L.PR_MP)
                        {
                            // The block is inserted with TotHrsInBlk 0; UpdateTotHrs fills in the
                            // total when the location ends.
                            StorageInsert(L, cnt, CountyCode, SaveBlkMonth, SaveBlkDay);
                            if (IsFirstRow)
                            {
                                // For the location's first block, hours run from its start hour
                                // through 24, so a block starting at 0900 gives 24 - 9 + 1 = 16.
                                // When that first row was a "0000" row, the last row's hour in
                                // savehrs is used instead.
                                if (L.CountHour == "0000")
                                {
                                    total_hrs = 24 - ((savehrs / 100)) + 1;
                                    IsFirstRow = false;
                                }
                                else
                                {
                                    total_hrs = 24 - ((int.Parse(L.CountHour)) / 100) + 1;
                                    // IsFirstRow is cleared on both branches, so later blocks
                                    // add to the total.
                                    IsFirstRow = false;
                                }
                            }
                            else
                            {
                                // Later blocks add the hour they ended on. For example, a first
                                // block from 0900 (16), a full day ending at 0000 (+24) and a last
                                // day ending at 0800 (+8) give the location a total of 48.
                                total_hrs = total_hrs + (savehrs / 100);
                            }

                            if (B.PRNo != L.PRNo || B.PR_MP != L.PR_MP)
                            {
                                // When hr15 is 4 the total is halved, so 48 becomes 24; integer
                                // division drops the half from odd totals.
                                if (L.hr15 == 4)
                                {
                                    UpdateTotHrs((total_hrs / 2));
                                }
                                else
                                {
                                    UpdateTotHrs(total_hrs);
                                }
                                // A new location resets the block date, the total and the
                                // first-block flag; UpdateTotHrs has already stamped the rows of
                                // the location just closed.
                                SaveBlkMonth = B.CountDate.Month;
                                SaveBlkDay = B.CountDate.Day;
                                total_hrs = 0;
                                IsFirstRow = true;
                            }

                            // The array is cleared only after the insert, because StorageInsert
                            // reads it.
                            for (int I = 0; I <= 95; I++)
                            {
                                cnt[I] = 0;
                            }

                            // The row that opened the new block becomes L, with the same "0000"
                            // date shift as the first row.
                            L = new StorageData(row);
                            
                            if (L.CountHour == "0000")
                            {
                                DateTime date = L.CountDate.AddDays(-1);
                                L.CountDate = date.Date;     //it's a dateTime object
                            }
                        }

                        //populate the array

                        if (B.hr15 == 1 || B.hr15 == 4)
                        {
                            // Hourly rows go to the last quarter slot of their hour: 0100 gives
                            // 1*4-1 = 3 (h1), 2300 gives 91, and 0000 gives -1, which is moved to
                            // 95 below.
                            indx = (int.Parse(B.CountHour) / 100 * 4) - 1;
                        }
                        else
                            {
                            if (B.hr15 == 2 || B.hr15 == 3)
                            {
                                // Quarter-hour rows use hour*4-1 plus one step per 15 minutes:
                                // 0015 gives -1+1 = 0 (h0a), 0100 gives 3 (h1), and 0000 gives -1,
                                // which becomes 95 (h24). Minutes other than 00, 15, 30 or 45
                                // leave indx at the previous row's value.
                                int hr = int.Parse(B.CountHour.Substring (0,2)) * 4 - 1;                              
                                int min = int.Parse(B.CountHour.Substring(2, 2));
                                switch (min)
                                {
                                    case 0: indx = hr; break; 
                                    case 15: indx = hr + 1; break;
                                    case 30: indx = hr + 2; break;
                                    case 45: indx = hr + 3; break;
                                }
                            }

                            else
                        {
                            indx = 0;
                        }
                        }

                        if (indx == -1)
                        { //put in the 23-24 slot
                            indx = 95;
                        }

                        // A later row for the same slot replaces the earlier count rather than
                        // adding to it.
                        cnt[indx] = B.TrafficCount;

                        // Updated after the slot is filled, so when the next row closes the block
                        // savehrs holds this block's last hour.
                        savehrs = int.Parse ( B.CountHour);
                        if (savehrs == 0)
                        {
                            savehrs = 2400;
                        }
                    }

                    //process the last row

                    StorageInsert(L, cnt, CountyCode, SaveBlkMonth, SaveBlkDay);

                    // The last block is closed after the loop. If it was its location's only
                    // block, its hours come from its start hour alone, so a block starting at 0900
                    // gives 16.
                    if (IsFirstRow)
                    {
                        total_hrs = 24 - int.Parse (L.CountHour) / 100 + 1;
                        IsFirstRow = false;
                    }
                    else
                    {
                        total_hrs = total_hrs + (savehrs / 100);
                    }

                    if (L.hr15 == 4)
                    {
                        UpdateTotHrs(total_hrs / 2);
                    }
                    else
                    {
                        UpdateTotHrs(total_hrs);
                    }

                    // Each row inserted during this run, with its total filled in, is read back
                    // and formatted by csvAddStorage in the order the query returns it.
                    using (DataTable dt2 = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT * FROM TCOUNT_HPMS_Storage   "))
                    {
                        // Add each row from the dataTable to the CSV 'file'
                        if (dt2.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt2.Rows)
                            {
                                if (String.IsNullOrEmpty(csv))
                                {
                                    csv = csvAddStorage(row);
                                }
                                else
                                {
                                    csv = csv + System.Environment.NewLine + csvAddStorage(row);
                                }
                            }
                        }
                        // The table is dropped after reading, even when it had no rows, so the
                        // next export starts again from the create procedure.
                        DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DROP TABLE [dbo].[TCOUNT_HPMS_Storage] ");
                    }

                    string FN_date = _BegDate.Month.ToString() + "_" + _BegDate.Day.ToString() + "_" + _BegDate.Year.ToString() +
                        "_to_" + _EndDate.Month.ToString() + "_" + _EndDate.Day.ToString() + "_" + _EndDate.Year.ToString();
                          
                    // Unlike the summary file, this name keeps its spaces and is joined with a
                    // backslash rather than Path.Combine. It goes to the same folder and
                    // overwrites a file of the same name.
                    File.WriteAllText(this._Path + "\\" + "TrafCnt 3 YR " + _Owner + "_" + FN_date + ".csv", csv);
                }
            }
        }

        /// <summary>
        /// Writes a location's total to every stored row whose TotHrsInBlk is still 0, which are
        /// the rows inserted since the previous update. A total of 0 leaves those rows matching, so
        /// the next location's update would stamp them too.
        /// </summary>
        private void UpdateTotHrs(int Total)
        {
            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UPDATE TCOUNT_HPMS_Storage SET  TotHrsInBlk=@Total WHERE TotHrsInBlk=0 ", "@Total", Total);
        }

        /// <summary>
        /// Inserts one block through TCOUNT_HPMS_StorageInsert. S is a copy, so the hour and
        /// day-of-week changes below affect only the inserted row.
        /// </summary>
        private void StorageInsert(StorageData S, int[] cnt, int CountyCode, int SaveBlkMonth, int SaveBlkDay)
        {
            // Midnight is stored as hour 2400 of the previous day; the caller has already moved
            // the date back one day.
            if (S.CountHour == "0000")
            {
                S.CountHour = "2400";

                // Day of week steps back by one and wraps around, so 1 becomes 7 and 3 becomes 2.
                if (S.DayOfWk == 1)
                {
                    S.DayOfWk = 7;
                }
                else
                {
                    S.DayOfWk = S.DayOfWk - 1;
                }
            }

            // Parameters @Cnt1 to @Cnt96 take cnt[0] to cnt[95] in order. TotHrsInBlk is inserted
            // as 0 so UpdateTotHrs can find the row later.
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_HPMS_StorageInsert",
                                "@County", CountyCode,
                                "@CtlSec", S.RestOfCtlSection,
                                "@CtlSectionMP", S.CtlSectionMP,
                                "@StationNumber", S.StationNumber,
                                "@PRNo", S.PRNo,  // PRNo
                                "@PR_MP", S.PR_MP, // MP
                                "@CountDate", S.CountDate,
                                "@DayOfWeek", S.DayOfWk,
                                "@Direction", S.Direction,
                                "@LaneOfTravel", S.LaneOfTravel,
                                "@CountType", S.CountType,
                                "@CountHour", S.CountHour,
                                "@ConstrCode", S.ConstrCode,
                                "@MachineNumber", S.MachineNumber,
                                "@hr15", S.hr15,

                                "@Cnt1", cnt[0],
                                "@Cnt2", cnt[1],
                                "@Cnt3", cnt[2],
                                "@Cnt4", cnt[3],
                                "@Cnt5", cnt[4],
                                "@Cnt6", cnt[5],
                                "@Cnt7", cnt[6],
                                "@Cnt8", cnt[7],
                                "@Cnt9", cnt[8],
                                "@Cnt10", cnt[9],
                                "@Cnt11", cnt[10],
                                "@Cnt12", cnt[11],
                                "@Cnt13", cnt[12],
                                "@Cnt14", cnt[13],
                                "@Cnt15", cnt[14],
                                "@Cnt16", cnt[15],
                                "@Cnt17", cnt[16],
                                "@Cnt18", cnt[17],
                                "@Cnt19", cnt[18],
                                "@Cnt20", cnt[19],
                                "@Cnt21", cnt[20],
                                "@Cnt22", cnt[21],
                                "@Cnt23", cnt[22],
                                "@Cnt24", cnt[23],
                                "@Cnt25", cnt[24],    //through 48
                                "@Cnt26", cnt[25],
                                "@Cnt27", cnt[26],
                                "@Cnt28", cnt[27],
                                "@Cnt29", cnt[28],
                                "@Cnt30", cnt[29],
                                "@Cnt31", cnt[30],
                                "@Cnt32", cnt[31],
                                "@Cnt33", cnt[32],
                                "@Cnt34", cnt[33],
                                "@Cnt35", cnt[34],
                                "@Cnt36", cnt[35],
                                "@Cnt37", cnt[36],
                                "@Cnt38", cnt[37],
                                "@Cnt39", cnt[38],
                                "@Cnt40", cnt[39],
                                "@Cnt41", cnt[40],
                                "@Cnt42", cnt[41],
                                "@Cnt43", cnt[42],
                                "@Cnt44", cnt[43],
                                "@Cnt45", cnt[44],
                                "@Cnt46", cnt[45],
                                "@Cnt47", cnt[46],
                                "@Cnt48", cnt[47],
                                "@Cnt49", cnt[48],       //through 72
                                "@Cnt50", cnt[49],
                                "@Cnt51", cnt[50],
                                "@Cnt52", cnt[51],
                                "@Cnt53", cnt[52],
                                "@Cnt54", cnt[53],
                                "@Cnt55", cnt[54],
                                "@Cnt56", cnt[55],
                                "@Cnt57", cnt[56],
                                "@Cnt58", cnt[57],
                                "@Cnt59", cnt[58],
                                "@Cnt60", cnt[59],
                                "@Cnt61", cnt[60],
                                "@Cnt62", cnt[61],
                                "@Cnt63", cnt[62],
                                "@Cnt64", cnt[63],
                                "@Cnt65", cnt[64],
                                "@Cnt66", cnt[65],
                                "@Cnt67", cnt[66],
                                "@Cnt68", cnt[67],
                                "@Cnt69", cnt[68],
                                "@Cnt70", cnt[69],
                                "@Cnt71", cnt[70],
                                "@Cnt72", cnt[71],
                                "@Cnt73", cnt[72],    //through 96
                                "@Cnt74", cnt[73],
                                "@Cnt75", cnt[74],
                                "@Cnt76", cnt[75],
                                "@Cnt77", cnt[76],
                                "@Cnt78", cnt[77],
                                "@Cnt79", cnt[78],
                                "@Cnt80", cnt[79],
                                "@Cnt81", cnt[80],
                                "@Cnt82", cnt[81],
                                "@Cnt83", cnt[82],
                                "@Cnt84", cnt[83],
                                "@Cnt85", cnt[84],
                                "@Cnt86", cnt[85],
                                "@Cnt87", cnt[86],
                                "@Cnt88", cnt[87],
                                "@Cnt89", cnt[88],
                                "@Cnt90", cnt[89],
                                "@Cnt91", cnt[90],
                                "@Cnt92", cnt[91],
                                "@Cnt93", cnt[92],
                                "@Cnt94", cnt[93],
                                "@Cnt95", cnt[94],
                                "@Cnt96", cnt[95],

                                "@DayOfBlk", SaveBlkDay,
                                "@MoOfBlk", SaveBlkMonth,
                                "@TotHrsInBlk", 0);
        }

        /// <summary>
        /// Formats one stored row in CSV_DETAILS_HEADER order: the 17 leading fields with the count
        /// date split into year, month and day, the 96 counts, then MoOfBlk, DayOfBlk and
        /// TotHrsInBlk. County is unboxed straight to int; the other values go through ToString, so
        /// a DBNull writes an empty field.
        /// </summary>
        private string csvAddStorage(DataRow R)
        {
            string csv = String.Empty;
            DateTime SBdate = (DateTime)R["CountDate"];
            int month = SBdate.Month;
            int days = SBdate.Day;
            int year = SBdate.Year;
            //--------------------------------------------------------
            csv = ((int)R["County"]).ToString() + "," +
              R["CtlSec"].ToString() + "," +
              R["CtlSectionMP"].ToString() + "," +
              R["StationNumber"].ToString() +
              "," + R["PRNo"].ToString() + "," +
              R["PR_MP"].ToString() + "," +
              year.ToString() + "," +
              month.ToString() + "," +
              days.ToString()+ "," +
              R["DayOfWeek"].ToString() + "," + // DayOfWk
              R["Direction"].ToString() + "," +
              R["LaneOfTravel"].ToString() + "," +
              R["CountType"].ToString() + "," +
              R["CountHour"].ToString() + "," +
              R["ConstrCode"].ToString() + "," +
              R["MachineNumber"].ToString() + "," +
              R["hr15"].ToString() + "," +
              R["cnt1"].ToString() + "," +
              R["cnt2"].ToString() + "," +
              R["cnt3"].ToString() + "," +
              R["cnt4"].ToString() + "," +
              R["cnt5"].ToString() + "," +
              R["cnt6"].ToString() + "," +
              R["cnt7"].ToString() + "," +
              R["cnt8"].ToString() + "," +
              R["cnt9"].ToString() + "," +
              R["cnt10"].ToString() + "," +
              R["cnt11"].ToString() + "," +
              R["cnt12"].ToString() + "," +
              R["cnt13"].ToString() + "," +
              R["cnt14"].ToString() + "," +
              R["cnt15"].ToString() + "," +
              R["cnt16"].ToString() + "," +
              R["cnt17"].ToString() + "," +
              R["cnt18"].ToString() + "," +
              R["cnt19"].ToString() + "," +
              R["cnt20"].ToString() + "," +
              R["cnt21"].ToString() + "," +
              R["cnt22"].ToString() + "," +
              R["cnt23"].ToString() + "," +
              R["cnt24"].ToString() + "," +
              R["cnt25"].ToString() + "," +
              R["cnt26"].ToString() + "," +
              R["cnt27"].ToString() + "," +
              R["cnt28"].ToString() + "," +
              R["cnt29"].ToString() + "," +
              R["cnt30"].ToString() + "," +
              R["cnt31"].ToString() + "," +
              R["cnt32"].ToString() + "," +
              R["cnt33"].ToString() + "," +
              R["cnt34"].ToString() + "," +
              R["cnt35"].ToString() + "," +
              R["cnt36"].ToString() + "," +
              R["cnt37"].ToString() + "," +
              R["cnt38"].ToString() + "," +
              R["cnt39"].ToString() + "," +
              R["cnt40"].ToString() + "," +
              R["cnt41"].ToString() + "," +
              R["cnt42"].ToString() + "," +
              R["cnt43"].ToString() + "," +
              R["cnt44"].ToString() + "," +
              R["cnt45"].ToString() + "," +
              R["cnt46"].ToString() + "," +
              R["cnt47"].ToString() + "," +
              R["cnt48"].ToString() + "," +
              R["cnt49"].ToString() + "," +
              R["cnt50"].ToString() + "," +
              R["cnt51"].ToString() + "," +
              R["cnt52"].ToString() + "," +
              R["cnt53"].ToString() + "," +
              R["cnt54"].ToString() + "," +
              R["cnt55"].ToString() + "," +
              R["cnt56"].ToString() + "," +
              R["cnt57"].ToString() + "," +
              R["cnt58"].ToString() + "," +
              R["cnt59"].ToString() + "," +
              R["cnt60"].ToString() + "," +
              R["cnt61"].ToString() + "," +
              R["cnt62"].ToString() + "," +
              R["cnt63"].ToString() + "," +
              R["cnt64"].ToString() + "," +
              R["cnt65"].ToString() + "," +
              R["cnt66"].ToString() + "," +
              R["cnt67"].ToString() + "," +
              R["cnt68"].ToString() + "," +
              R["cnt69"].ToString() + "," +
              R["cnt70"].ToString() + "," +
              R["cnt71"].ToString() + "," +
              R["cnt72"].ToString() + "," +
              R["cnt73"].ToString() + "," +
              R["cnt74"].ToString() + "," +
              R["cnt75"].ToString() + "," +
              R["cnt76"].ToString() + "," +
              R["cnt77"].ToString() + "," +
              R["cnt78"].ToString() + "," +
              R["cnt79"].ToString() + "," +
              R["cnt80"].ToString() + "," +
              R["cnt81"].ToString() + "," +
              R["cnt82"].ToString() + "," +
              R["cnt83"].ToString() + "," +
              R["cnt84"].ToString() + "," +
              R["cnt85"].ToString() + "," +
              R["cnt86"].ToString() + "," +
              R["cnt87"].ToString() + "," +
              R["cnt88"].ToString() + "," +
              R["cnt89"].ToString() + "," +
              R["cnt90"].ToString() + "," +
              R["cnt91"].ToString() + "," +
              R["cnt92"].ToString() + "," +
              R["cnt93"].ToString() + "," +
              R["cnt94"].ToString() + "," +
              R["cnt95"].ToString() + "," +
              R["cnt96"].ToString() + "," +
              R["MoOfBlk"].ToString() + "," +
              R["DayOfBlk"].ToString() + "," +
              R["TotHrsInBlk"].ToString();


            return csv;

        }

        /// <summary>
        /// Checks that _FilePath exists and the e-mail is valid, and fills in a default comment. It
        /// then reads the whole file into memory and posts it with the agency fields as multipart
        /// form data. The server's response text is shown as it is; nothing here parses it.
        /// </summary>
        private void UploadData()
        {
            //make sure there is a fileselected to upload...
            if (!File.Exists(_FilePath))
            {
                MessageBox.Show(this, "Selected file path does not exist. Please export a new file or browse for an existing one.", @"Upload Traffic Count Data",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A null or invalid _Email stops the upload before the file is read.
            if (String.IsNullOrEmpty(_Email) || !IsValidEmailString(_Email))
            {
                MessageBox.Show(this, "Please enter a valid email address.", @"Upload Traffic Count Data",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The default is stored back into _Comments, so later uploads from this form send it
            // too unless the comment is edited.
            if (String.IsNullOrEmpty(_Comments))
            {
                _Comments = "No Comment";
            }

            string fileName = Path.GetFileName(_FilePath);

            // Read a file and convert it to Byte Array
            FileStream stream = new FileStream(_FilePath, FileMode.Open, FileAccess.Read);
            // The whole file is read into one array sized from the stream length.
            Byte[] fileDataByte = new Byte[stream.Length];
            stream.Read(fileDataByte, 0, fileDataByte.Length);
            stream.Close();

            Dictionary<string, object> postParameters = new Dictionary<string, object>();
            // Duration is sent as 24 on each upload, and agency type is the name of the
            // jurisdiction enum value.
            postParameters.Add("duration", "24");   //defaults to 24 hr type of file
            postParameters.Add("agencyType", _FipsType.ToString());
            postParameters.Add("source", _Owner);
            postParameters.Add("comments", _Comments);
            postParameters.Add("emailAddress", _Email);
            postParameters.Add("token", "YOUR_UPLOAD_TOKEN");

            // The file part carries only the file name, not its folder, and is labelled text/csv.
            postParameters.Add("file", new FormUpload.FileParameter(fileDataByte, fileName, "text/csv"));


          
            // Create request and receive response
            string userAgent = "Roadsoft";
            // The user agent is Roadsoft; a failure here throws back to _SubmitButton_Click, which
            // shows it.
            string response = FormUpload.POSTMultipartFormData(POST_LIVE_URL, userAgent, postParameters);

            //verify response...
            MessageBox.Show(this, response, @"Upload Traffic Count Result",
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            return;
        }

        #endregion

        /// <summary>
        /// Disposes the designer components container when disposing is true; the base Form then
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            _TableLayoutPanelExportPath = new System.Windows.Forms.TableLayoutPanel();
            _PathComboBox = new System.Windows.Forms.ComboBox();
            _LabelPath = new System.Windows.Forms.Label();
            _BrowseFolderButton = new System.Windows.Forms.Button();
            _SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            _ExportButton = new System.Windows.Forms.Button();
            _CancelButton = new System.Windows.Forms.Button();
            _SubmitButton = new System.Windows.Forms.Button();
            _TableLayoutPanelMain.SuspendLayout();
            _TableLayoutPanelExportPath.SuspendLayout();
            (_SmartPropertyGrid as System.ComponentModel.ISupportInitialize).BeginInit();
            SuspendLayout();
            // 
            // _TableLayoutPanelMain
            // 
            _TableLayoutPanelMain.AutoSize = true;
            _TableLayoutPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _TableLayoutPanelMain.ColumnCount = 3;
            _TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanelMain.Controls.Add(_TableLayoutPanelExportPath, 0, 3);
            _TableLayoutPanelMain.Controls.Add(_SmartPropertyGrid, 0, 1);
            _TableLayoutPanelMain.Controls.Add(_ExportButton, 1, 4);
            _TableLayoutPanelMain.Controls.Add(_CancelButton, 2, 4);
            _TableLayoutPanelMain.Controls.Add(_SubmitButton, 0, 4);
            _TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            _TableLayoutPanelMain.RowCount = 6;
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _TableLayoutPanelMain.Size = new System.Drawing.Size(489, 334);
            _TableLayoutPanelMain.TabIndex = 5;
            // 
            // _TableLayoutPanelExportPath
            // 
            _TableLayoutPanelExportPath.AutoSize = true;
            _TableLayoutPanelExportPath.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _TableLayoutPanelExportPath.ColumnCount = 2;
            _TableLayoutPanelMain.SetColumnSpan(_TableLayoutPanelExportPath, 3);
            _TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            _TableLayoutPanelExportPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _TableLayoutPanelExportPath.Controls.Add(_PathComboBox, 0, 1);
            _TableLayoutPanelExportPath.Controls.Add(_LabelPath, 0, 0);
            _TableLayoutPanelExportPath.Controls.Add(_BrowseFolderButton, 1, 1);
            _TableLayoutPanelExportPath.Dock = System.Windows.Forms.DockStyle.Fill;
            _TableLayoutPanelExportPath.Location = new System.Drawing.Point(3, 262);
            _TableLayoutPanelExportPath.Name = "_TableLayoutPanelExportPath";
            _TableLayoutPanelExportPath.RowCount = 2;
            _TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelExportPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _TableLayoutPanelExportPath.Size = new System.Drawing.Size(483, 40);
            _TableLayoutPanelExportPath.TabIndex = 5;
            // 
            // _PathComboBox
            // 
            _PathComboBox.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _PathComboBox.FormattingEnabled = true;
            _PathComboBox.Location = new System.Drawing.Point(3, 16);
            _PathComboBox.Name = "_PathComboBox";
            _PathComboBox.Size = new System.Drawing.Size(465, 21);
            _PathComboBox.TabIndex = 3;
            // 
            // _LabelPath
            // 
            _LabelPath.AutoSize = true;
            _LabelPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _LabelPath.Location = new System.Drawing.Point(3, 0);
            _LabelPath.Name = "_LabelPath";
            _LabelPath.Size = new System.Drawing.Size(77, 13);
            _LabelPath.TabIndex = 1;
            _LabelPath.Text = "Export Path:";
            // 
            // _BrowseFolderButton
            // 
            _BrowseFolderButton.AutoSize = true;
            _BrowseFolderButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _BrowseFolderButton.Location = new System.Drawing.Point(474, 16);
            _BrowseFolderButton.Name = "_BrowseFolderButton";
            _BrowseFolderButton.Size = new System.Drawing.Size(6, 6);
            _BrowseFolderButton.TabIndex = 4;
            _BrowseFolderButton.UseVisualStyleBackColor = true;
            _BrowseFolderButton.Click += new System.EventHandler(_BrowseFolderButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            _SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _TableLayoutPanelMain.SetColumnSpan(_SmartPropertyGrid, 3);
            _SmartPropertyGrid.CommentsHeight = 60;
            _SmartPropertyGrid.CommentsVisibility = true;
            _SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            _SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            _SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.LabelColumnWidthRatio = 0.35D;
            _SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            _SmartPropertyGrid.Name = "_SmartPropertyGrid";
            _SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            _SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            _SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            _SmartPropertyGrid.Size = new System.Drawing.Size(483, 253);
            _SmartPropertyGrid.TabIndex = 2;
            _SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            _SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(_SmartPropertyGrid_PropertyChanged);
            // 
            // _ExportButton
            // 
            _ExportButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _ExportButton.AutoSize = true;
            _ExportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _ExportButton.Location = new System.Drawing.Point(364, 308);
            _ExportButton.Name = "_ExportButton";
            _ExportButton.Size = new System.Drawing.Size(66, 23);
            _ExportButton.TabIndex = 5;
            _ExportButton.Text = "&Export File";
            _ExportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _ExportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _ExportButton.UseVisualStyleBackColor = true;
            _ExportButton.Click += new System.EventHandler(_ExportButton_Click);
            // 
            // _CancelButton
            // 
            _CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _CancelButton.AutoSize = true;
            _CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _CancelButton.Location = new System.Drawing.Point(436, 308);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new System.Drawing.Size(50, 23);
            _CancelButton.TabIndex = 6;
            _CancelButton.Text = "&Cancel";
            _CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;
            _CancelButton.Click += new System.EventHandler(_CancelButton_Click);
            // 
            // _SubmitButton
            // 
            _SubmitButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            _SubmitButton.AutoSize = true;
            _SubmitButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _SubmitButton.Location = new System.Drawing.Point(288, 308);
            _SubmitButton.Name = "_SubmitButton";
            _SubmitButton.Size = new System.Drawing.Size(70, 23);
            _SubmitButton.TabIndex = 7;
            _SubmitButton.Text = "&Upload File";
            _SubmitButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            _SubmitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            _SubmitButton.UseVisualStyleBackColor = true;
            _SubmitButton.Visible = false;
            _SubmitButton.Click += new System.EventHandler(_SubmitButton_Click);
            // 
            // ExportHPMSForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(489, 334);
            Controls.Add(_TableLayoutPanelMain);
            Icon = global::VELVATEC.Roadsoft.TrafficCount.Properties.Resources.ExportFromDatabase_32x32;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExportHPMSForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Export Traffic Count Data";
            _TableLayoutPanelMain.ResumeLayout(false);
            _TableLayoutPanelMain.PerformLayout();
            _TableLayoutPanelExportPath.ResumeLayout(false);
            _TableLayoutPanelExportPath.PerformLayout();
            (_SmartPropertyGrid as System.ComponentModel.ISupportInitialize).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelExportPath;
        private System.Windows.Forms.ComboBox _PathComboBox;
        private System.Windows.Forms.Label _LabelPath;
        private System.Windows.Forms.Button _BrowseFolderButton;
        /// <summary>
        /// Holds the editable export settings; its PropertyChanged event is wired in
        /// InitializeComponent.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _ExportButton;
        /// <summary>
        /// Upload button; InitializeComponent creates it hidden, so it does not appear unless
        /// Visible is set to true.
        /// </summary>
        private System.Windows.Forms.Button _SubmitButton;

        #endregion

    }
}
