/*
 * Lets the user pick options for an Extended Service Life (ESL) analysis and a treatment/subtype
 * pair, then opens ESLDisplayForm for a new analysis or for a saved one loaded from the database.
 * A property grid bound to this form's public properties holds the point minimums, calculation
 * method, road filter and saved-analysis actions. The treatments grid comes from a stored
 * procedure and gains a computed "ESL Candidate Miles" column, filled for all rows or for one row
 * on demand. SetupFilter must run before any session-scoped query so the database sees the current
 * road filter. Closing the form clears the shared road filter.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

using VELVATEC;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Road.Curve;
using VisualHint.SmartPropertyGrid;
using DALRINOR.ExceptionHandling.WinForms;
using static VELVATEC.Roadsoft.Road.Curve.NLCurve;
using VELVATEC.Roadsoft.Core.Filter;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;


namespace VELVATEC.Roadsoft.Road
{
    public partial class ESLSettingsForm : RSLDCBaseForm
    {
        /// <summary>
        /// Treatment usage summary bound to _DataGrid; PopulateTreatmentsGrid replaces it with a
        /// fresh table, which discards any candidate miles computed so far.
        /// </summary>
        private DataTable _SegmentInfoDT = null;
        private DataTable _TreatmentDT = null;
        private ViewManager _ViewManager = null;
        /// <summary>
        /// Exposed through the Curve property; nothing else in this form reads or writes it.
        /// </summary>
        private OM.Curve _Curve = null;
        private NLCurve.Model _Model;
        private NLCurve.Model _SGModel;
        private int _PrePoints = 0;
        private int _PostPoints = 0;
        /// <summary>
        /// Nullable until a treatment row is chosen or an analysis is loaded; see the TreatmentID
        /// and SubTypeID getters.
        /// </summary>
        private int? _SubTypeID = null;
        private int? _TreatmentID = null;
        
        private string _SubTypeDescription = null;
        private string _TreatmentDescription = null;

        /// <summary>
        /// Lowest values the grid's validators accept for the pre- and post-treatment point counts.
        /// </summary>
        private const int PreMinPoints = 1;
        private const int PostMinPoints = 2;

        private ESLMethod _Method;
        /// <summary>
        /// Saved-analysis ID; a value of zero or less hides the Load button on the Manage Analyses
        /// row, and it is set to -1 when opening a saved analysis is cancelled.
        /// </summary>
        private int _EslID;
        private string _EslName;
        private DateTime _AnalysisDate;

        public DateTime AnalysisDate
        {
            get { return _AnalysisDate; }
            set
            {
                if (_AnalysisDate != value)
                    _AnalysisDate = value;
            }
        }
        public int EslID
        {
            get { return _EslID; }
            set
            {
                if (_EslID != value)
                    _EslID = value;
            }
        }
        public string EslName
        {
            get { return _EslName; }
            set
            {
                if (_EslName != value)
                    _EslName = value;
            }
        }
        /// <summary>
        /// Bound to the grid's radio-button row by the property name "Method", so renaming this
        /// property breaks that binding.
        /// </summary>
        public ESLMethod Method
        {
            get { return _Method; }
            set
            {
                if (_Method != value)
                    _Method = value;
            }
        }
        /// <summary>
        /// Bound to the grid by the name "PostPoints"; the same applies to PrePoints below.
        /// </summary>
        public int PostPoints
        {
            get { return _PostPoints; }
            set
            {
                if (_PostPoints != value)
                    _PostPoints = value;
            }
        }
        public int PrePoints
        {
            get { return _PrePoints; }
            set
            {
                if (_PrePoints != value)
                    _PrePoints = value;
            }
        }
        public string TreatmentDescription
        {
            get { return _TreatmentDescription; }
            set
            {
                if (_TreatmentDescription != value)
                    _TreatmentDescription = value;
            }
        }
        /// <summary>
        /// The getter casts the nullable field, so reading it before a treatment is chosen or an
        /// analysis loaded throws InvalidOperationException.
        /// </summary>
        public int TreatmentID
        {
            get { return (int)_TreatmentID; }
            set
            {
                if (_TreatmentID != value)
                    _TreatmentID = value;
            }
        }
        /// <summary>
        /// Same rule as TreatmentID: reading it while the field is still null throws.
        /// </summary>
        public int SubTypeID
        {
            get { return (int)_SubTypeID; }
            set
            {
                if (_SubTypeID != value)
                    _SubTypeID = value;
            }
        }
        public string SubTypeDescription
        {
            get { return _SubTypeDescription; }
            set
            {
                if (_SubTypeDescription != value)
                    _SubTypeDescription = value;
            }
        }
        public NLCurve.Model SGModel
        {
            get { return _SGModel; }
            set
            {
                if (_SGModel != value)
                    _SGModel = value;
            }
        }
        public NLCurve.Model Model
        {
            get { return _Model; }
            set
            {
                if (_Model != value)
                    _Model = value;
            }
        }
        public OM.Curve Curve
        {
            get { return _Curve; }
            set
            {
                if (_Curve != value)
                    _Curve = value;
            }
        }
        public ViewManager ViewManager
        {
            get { return _ViewManager; }
            set
            {
                if (((_ViewManager != value)))
                    _ViewManager = value;
            }
        }
        /// <summary>
        /// Looked up on every access, so it always follows the road layer of the view manager's
        /// current view. It throws if ViewManager or its current view is null.
        /// </summary>
        public FilterBuilder RoadFilterBuilder
        {
            get
            {
                return ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road].FilterBuilder;
            }
        }

         #region Form Load, Open & Close

        /// <summary>
        /// The view manager must be given here because RoadFilterBuilder and the dialogs opened
        /// later depend on it. Grid setup is deferred to Load.
        /// </summary>
        public ESLSettingsForm(ViewManager viewmanager)
        {
            InitializeComponent();

            // Columns come from the bound DataTable, so column names used below ("ActivityID",
            // "Subtype", "ESL Candidate Miles" and so on) must match what the stored procedure
            // returns.
            _DataGrid.AutoGenerateColumns = true;

            this.IncreaseDecreaseDefaultFont = -1;

            int screenHeight = Screen.GetWorkingArea(this).Height;

            // Shrinks the form to 98% of the working area when it would not fit; for example, a
            // 900-pixel-high working area gives a height of 882.
            if (this.Height > screenHeight)
            {
                this.Height = (Convert.ToInt32(screenHeight * 0.98));
            }

            _ViewManager = viewmanager;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
            _SmartPropertyGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;

            // PopulateForm runs first so the data source and its generated columns exist before
            // the button column is added. _DataGrid_CellContentClick finds that column by the name
            // "LoadButtonColumn".
            Load += (o, e) =>
            {
                PopulateForm();

                var LoadButtonCol = new DataGridViewButtonColumn();
                LoadButtonCol.Name = "LoadButtonColumn";
                LoadButtonCol.HeaderText = "";
                LoadButtonCol.Text = "<-Load";
                // Makes every button cell show the column's Text instead of a cell value.
                LoadButtonCol.UseColumnTextForButtonValue = true;
                this._DataGrid.Columns.Add(LoadButtonCol);
            };
        }

        private void PopulateForm()
        {
            Text = "Extended Service Life (ESL) Calculator Settings";
            LoadSmartPropertyGrid();

            PopulateTreatmentsGrid();
        }

        /// <summary>
        /// Syncs the road filter to the database for this session so the session-scoped stored
        /// procedures see it. With a filter (nonzero ID) it pushes the filter and shows its name on
        /// the Network row. With no filter (ID 0) it calls dbo.FILTER_ClearLegacyFilter to clear
        /// any filter left for the session.
        /// </summary>
        private void SetupFilter()
        {
            if (!RoadFilterBuilder.ID.Equals((short)0))
            {
                RoadFilterBuilder.PopulateFilter_LegacySync();
                _SmartPropertyGrid.FindProperty((int)ESLOptions.Network).Property.Value.SetValue(RoadFilterBuilder.Name);
            }
            else
            {
                object[] parms = { "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName };
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.FILTER_ClearLegacyFilter", parms);
            }
        }

        /// <summary>
        /// Builds the options grid under the Options root category, using the negative ESLOptions
        /// values as property IDs. FindProperty and the event handlers depend on those IDs. The
        /// handlers are attached on each call, so it is meant to run once per form, from the Load
        /// handler.
        /// </summary>
        private void LoadSmartPropertyGrid()
        {
            _SmartPropertyGrid.Clear();
            _SmartPropertyGrid.PropertyChanged += _SmartPropertyGrid_PropertyChanged;
            _SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;
            _SmartPropertyGrid.PropertyButtonClicked += _SmartPropertyGrid_PropertyButtonClicked;

            PropertyEnumerator rootEnum;
            PropertyEnumerator propEnum;
            rootEnum = _SmartPropertyGrid.AppendRootCategory((int)ESLOptions.Options, ESLOptions.Options.GetEnumDescription());

            // Bound to this form through the "PrePoints" property, so SetValue(1) below writes
            // straight into _PrePoints.
            propEnum = _SmartPropertyGrid.AppendProperty(rootEnum, (int)ESLOptions.PreTreatmentPoints, ESLOptions.PreTreatmentPoints.GetEnumDescription(), this, "PrePoints", string.Empty);
            propEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editupdown");
            // Values below PreMinPoints (1) are rejected; there is no practical upper bound.
            propEnum.Property.Value.Validator = new PropertyValidatorMinMax(PreMinPoints, int.MaxValue);
            propEnum.Property.Value.SetValue(1);
            _SmartPropertyGrid.EnableProperty(propEnum, true); 

            propEnum = _SmartPropertyGrid.AppendProperty(rootEnum, (int)ESLOptions.PostTreatmentPoints, ESLOptions.PostTreatmentPoints.GetEnumDescription(), this, "PostPoints", string.Empty);
            propEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editupdown");
            // Values below PostMinPoints (2) are rejected; SetValue(2) then starts the field at
            // that minimum.
            propEnum.Property.Value.Validator = new PropertyValidatorMinMax(PostMinPoints, int.MaxValue);
            propEnum.Property.Value.SetValue(2);
            _SmartPropertyGrid.EnableProperty(propEnum, true);


            // Unbound string row that only shows the current filter name. Its in-place button
            // becomes "Clear" or is hidden in _SmartPropertyGrid_InPlaceCtrlVisible.
            propEnum = _SmartPropertyGrid.AppendManagedProperty(rootEnum, (int)ESLOptions.Network, ESLOptions.Network.GetEnumDescription(), typeof(string), string.Empty, string.Empty);
            propEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
            _SmartPropertyGrid.EnableProperty(propEnum, true); 
            _SmartPropertyGrid.ExpandProperty(propEnum, true);

            PropertyEnumerator childEnum;
            // Hyperlink children of the Network row; clicks are handled in
            // _SmartPropertyGrid_HyperLinkPropertyClicked.
            childEnum = _SmartPropertyGrid.AppendHyperLinkProperty(propEnum, (int)ESLOptions.SelectSavedNetwork, ESLOptions.SelectSavedNetwork.GetEnumDescription(), string.Empty);
            _SmartPropertyGrid.EnableProperty(childEnum, true);

            childEnum = _SmartPropertyGrid.AppendHyperLinkProperty(propEnum, (int)ESLOptions.OpenNetBuilder, ESLOptions.OpenNetBuilder.GetEnumDescription(), string.Empty);
            _SmartPropertyGrid.EnableProperty(childEnum, true); 

            propEnum = _SmartPropertyGrid.AppendProperty(rootEnum, (int)ESLOptions.ESLMethod, ESLOptions.ESLMethod.GetEnumDescription(), this, "Method", string.Empty);
            // Shows each ESLMethod value as a radio button, labelled by its Description through
            // the enum's type converter.
            propEnum.Property.Look = new PropertyRadioButtonLook();
            propEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("radiobutton");

            // Unbound row that shows the loaded analysis name. Its button reads "Load" only once
            // _EslID is positive.
            propEnum = _SmartPropertyGrid.AppendManagedProperty(rootEnum, (int)ESLOptions.SavedAnalyses, ESLOptions.SavedAnalyses.GetEnumDescription(), typeof(string), string.Empty, string.Empty);
            propEnum.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

            _SmartPropertyGrid.EnableProperty(propEnum, true);

            childEnum = _SmartPropertyGrid.AppendHyperLinkProperty(propEnum, (int)ESLOptions.OpenSavedAnalysis, ESLOptions.OpenSavedAnalysis.GetEnumDescription(), string.Empty);
            _SmartPropertyGrid.EnableProperty(childEnum, true);
            _SmartPropertyGrid.ExpandProperty(propEnum, true);

            // The delete link is added only for users with write permission on the road module.
            if (GetWritePermissions())
            {
                childEnum = _SmartPropertyGrid.AppendHyperLinkProperty(propEnum, (int)ESLOptions.DeleteAnalysis, ESLOptions.DeleteAnalysis.GetEnumDescription(), string.Empty);
            }

            _SmartPropertyGrid.AdjustLabelColumn();
            _SmartPropertyGrid.Visible = true;
        }

        /// <summary>
        /// Runs dbo.ROAD_ESL_Load and names its three result sets Analysis, Segment and History,
        /// which LoadAnalysis and ESLDisplayForm look up by name. On failure the error is shown and
        /// the returned set may not hold those tables.
        /// </summary>
        private DataSet GetAnalysis(int eslID)
        {
            DataSet ds = new DataSet();

            try
            {
                // Load Analysis          
                ds = DALUtils.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, true, "dbo.ROAD_ESL_Load", 3, "@EslID", eslID);
                ds.Tables[0].TableName = "Analysis";
                ds.Tables[1].TableName = "Segment";
                ds.Tables[2].TableName = "History";

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

            return ds;
        }

        /// <summary>
        /// Deletes the saved analysis with the given ID through dbo.ROAD_ESL_Delete, using a 600
        /// timeout argument. Errors are shown to the user, not thrown.
        /// </summary>
        private void DeleteAnalysis(int id)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_ESL_Delete", 600, "@EslID", id);
                
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Copies the settings of a saved analysis into this form's fields, then opens
        /// ESLDisplayForm with the full data set. Only the first row of the Analysis table is read,
        /// so that table must hold at least one row.
        /// </summary>
        private void LoadAnalysis(DataSet esl)
        {
            _SmartPropertyGrid.FindProperty((int)ESLOptions.SavedAnalyses).Property.Value.SetValue(_EslName);
            DataTable analysisDT = esl.Tables["Analysis"];

            _AnalysisDate = analysisDT.Rows[0].Field<DateTime>("AnalysisDate");
            _PrePoints = analysisDT.Rows[0].Field<int>("PreTreatmentPoints");
            _PostPoints = analysisDT.Rows[0].Field<int>("PostTreatmentPoints");
            // The stored integer is cast straight to ESLMethod, so CDP = 0 and Rating = 1 must
            // stay in that order.
            _Method = (ESLMethod)analysisDT.Rows[0].Field<int>("ESLMethod");
            _SubTypeID = analysisDT.Rows[0].Field<int>("SubTypeID");
            _SubTypeDescription = analysisDT.Rows[0].Field<string>("SubTypeDescription");
            _TreatmentID = analysisDT.Rows[0].Field<int>("TreatmentID");
            _TreatmentDescription = analysisDT.Rows[0].Field<string>("TreatmentDescription");
            string memo = analysisDT.Rows[0].Field<string>("Memo");

            // The stored filter ID is narrowed to short to match the filter builder. Zero means no
            // filter was saved, and the current filter and grid are left as they are.
            short filterID = (short)analysisDT.Rows[0].Field<int>("Network");
            if (!filterID.Equals((short)0))
            {
                RoadFilterBuilder.Load(filterID);
                _SmartPropertyGrid.FindProperty((int)ESLOptions.Network).Property.Value.SetValue(RoadFilterBuilder.Name);
                PopulateTreatmentsGrid();
            }

            using (ESLDisplayForm form = new ESLDisplayForm(_ViewManager, this, esl))
            {
                form.ShowDialog();
            }
        }
        #endregion

        #region Gridview Data Methods
        /// <summary>
        /// Fills "ESL Candidate Miles" for every treatment row. The filter is synced once, then
        /// each row's mileage is queried separately, one stored procedure call per row.
        /// </summary>
        private void LoadCandidateColumn()
        {
            try
            {
                SetupFilter();

                foreach (DataRow row in _TreatmentDT.AsEnumerable())
                {
                    decimal SumMileage = 0;

                    // ActivityID and SubtypeID hold boxed Int16 values, so they must be unboxed as
                    // short.
                    short treatID = (short)row["ActivityID"];
                    short subtypeID = (short)row["SubtypeID"];

                    SumMileage = GetMileageForTreatmentAndSubtype(treatID, subtypeID);

                    row["ESL Candidate Miles"] = SumMileage;
                }

                // Marks the computed values as unchanged so the table holds no pending edits.
                _TreatmentDT.AcceptChanges();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Sums segment length (EMP minus BMP) over the segments dbo.ROAD_ESL_GetSegsBySubtype
        /// returns for the treatment, subtype and current point minimums. For example, segments
        /// 0.0–1.5 and 2.0–2.25 give 1.75. Returns 0 when no rows come back. Pass setupFilter =
        /// true when the filter has not just been synced.
        /// </summary>
        private decimal GetMileageForTreatmentAndSubtype(short treatmentID, short subtypeID, bool setupFilter = false)
        {
            decimal output = 0;
            if (setupFilter)
                SetupFilter();

            object[] parms = { "@subtypeID", subtypeID, "@TreatmentID", treatmentID, "@PrePoints", _PrePoints, "@PostPoints", _PostPoints, 
                               "@sessionID", CoreUtils.GlobalUserInfo.SessionID, "@legacyLayerName", RoadsoftLayerType.Road.LegacyName };

            using (DataTable dt = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_ESL_GetSegsBySubtype", parms))
            {
                if (dt.Rows.Count > 0)
                    output = dt.AsEnumerable().Sum(row => (row.Field<decimal>("EMP") - row.Field<decimal>("BMP")));
            }

            return output;
        }

        /// <summary>
        /// Syncs the filter, reloads the treatment usage summary for the session, and adds an empty
        /// decimal "ESL Candidate Miles" column that is filled later. Rebinding replaces any miles
        /// already shown. The two ID columns stay in the table for lookups but are hidden.
        /// </summary>
        private void PopulateTreatmentsGrid()
        {
            try
            {
                SetupFilter();

                object[] parms = { "@SessionID", CoreUtils.GlobalUserInfo.SessionID, "@LayerName", RoadsoftLayerType.Road.LegacyName };
                _TreatmentDT = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_ESL_GetTreatmentUseSummary", 500, parms);
                _TreatmentDT.Columns.Add("ESL Candidate Miles", System.Type.GetType("System.Decimal"));
                _TreatmentDT.AcceptChanges();

                _DataGrid.DataSource = _TreatmentDT; 

                _DataGrid.Columns["ActivityID"].Visible = false;
                _DataGrid.Columns["SubtypeID"].Visible = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handler body for Populate Candidates. It stamps today's date as the analysis date and
        /// fills the whole mileage column while a wait cursor and progress helper are shown.
        /// </summary>
        private void PopulateFullColumn()
        {
            _AnalysisDate = DateTime.Today;
            DateTime TestDT = DateTime.Now;
            
            Cursor.Current = Cursors.WaitCursor;

            using (ProgressHelper progress = new ProgressHelper("Populating Candidate Mileage Column...", this))
            {
                LoadCandidateColumn();
            }

            Cursor.Current = Cursors.Default;

            TestDT = DateTime.Now;
        }
        #endregion

        #region Event Handlers and misc.
        /// <summary>
        /// True only when the road module permission equals Write; pass showMessage to tell the
        /// user why an action is refused.
        /// </summary>
        private bool GetWritePermissions(bool showMessage = false)
        {
            bool hasWritePermissions = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] == ModulePermissions.Write;

            if (!hasWritePermissions)
            {
                if (showMessage)
                    MessageBox.Show("You do not have write permissions for the Road Layer",
                    "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            else
                return true;
        }
        
        /// <summary>
        /// Handles the "&lt;-Load" button column: computes and shows candidate miles for that one
        /// row. It also stores the row's treatment and subtype IDs in this form's fields.
        /// </summary>
        private void _DataGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try 
            {
                // The row is read from the selection and not from e.RowIndex. This relies on
                // full-row, single selection having moved to the clicked row.
                if((sender as DataGridView).CurrentCell.OwningColumn.Name == "LoadButtonColumn")
                {
                    DataGridViewRow row = _DataGrid.SelectedRows[0];
                    decimal SumMileage = 0;

                    // Unbox as short first; a direct (int) cast of a boxed Int16 throws
                    // InvalidCastException.
                    _TreatmentID = (int)(short)row.Cells["ActivityID"].Value;
                    _SubTypeID = (int)(short)row.Cells["SubtypeID"].Value;

                    SumMileage = GetMileageForTreatmentAndSubtype((short)_TreatmentID, (short)_SubTypeID, true);

                    row.Cells["ESL Candidate Miles"].Value = SumMileage;
                }
                
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this); 
            }
        }

        private void _PopulateButton_Click(object sender, EventArgs e)
        {
            try
            {
                PopulateFullColumn();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this); ;
            }
        }

        /// <summary>
        /// Checks the grid, copies the selected treatment and subtype into this form's fields, and
        /// makes sure candidate miles exist. It warns about run time, then opens ESLDisplayForm for
        /// a new analysis. The fields must be set before that form is created, since it receives
        /// this form.
        /// </summary>
        private void _RunButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_DataGrid.Rows.Count < 1)
                {
                    MessageBox.Show(this, "No treatments are available that match criteria.", "No Treatments Available", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (_DataGrid.SelectedRows.Count < 1)
                {
                    MessageBox.Show(this, "No treatment is selected. Select a treatment to run analysis.", "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                

                DataGridViewRow row = _DataGrid.SelectedRows[0];
                decimal SumMileage = 0;

                _TreatmentID = (int)(short)row.Cells["ActivityID"].Value;
                _TreatmentDescription = row.Cells["Treatment"].Value.ToString();
                _SubTypeID = (int)(short)row.Cells["SubtypeID"].Value;
                _SubTypeDescription = row.Cells["Subtype"].Value.ToString();
                _AnalysisDate = DateTime.Today;

                // Reuses miles already computed for this row. An empty cell, whether null, DBNull
                // or blank text, triggers a fresh query, and the result is cached in the cell.
                if (row.Cells["ESL Candidate Miles"].Value == null || row.Cells["ESL Candidate Miles"].Value == DBNull.Value || string.IsNullOrWhiteSpace(row.Cells["ESL Candidate Miles"].Value.ToString()))
                {
                    SumMileage = GetMileageForTreatmentAndSubtype((short)_TreatmentID, (short)_SubTypeID, true);
                    row.Cells["ESL Candidate Miles"].Value = SumMileage;
                }
                else SumMileage = (decimal)row.Cells["ESL Candidate Miles"].Value;
                

                // Zero miles means no segment meets the treatment, subtype and point criteria, so
                // there is nothing to analyse.
                if (SumMileage == 0)
                {
                    MessageBox.Show(this, "No candidate mileage found that match criteria.", "No Candidates Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Size bands: more than 6 and under 50 miles warns of seconds, 50 or more warns of
                // minutes, and 6 or less runs without asking. For example, 6 runs at once, 6.01
                // asks, and 50 gets the minutes warning. Cancel returns without opening the
                // analysis.
                if( SumMileage > 6 && SumMileage < 50)
                {
                    String warning = "Running ESL analysis on this subtype & treatment ("
                                     + _SubTypeDescription + " - " + _TreatmentDescription + ") may take several seconds.\r\n\r\n"
                                     + "Click 'OK' to continue. ";

                    DialogResult result = MessageBox.Show(null, warning, "Possible Long Process", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                    if (result == DialogResult.Cancel)
                        return;
                }
                else if (SumMileage >= 50)
                {
                    String warning = "Running ESL analysis on this subtype & treatment ("
                                     + _SubTypeDescription + " - " + _TreatmentDescription + ") may take several minutes.\r\n\r\n"
                                     + "Click 'OK' to continue. ";

                    DialogResult result = MessageBox.Show(null, warning, "Long Processing Time", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                    if (result == DialogResult.Cancel)
                        return;
                }

                using (ESLDisplayForm form = new ESLDisplayForm(_ViewManager, this))
                {
                    form.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this); ;
            }
        }

        /// <summary>
        /// Changing the method or either point minimum reloads the treatments grid, which clears
        /// the candidate miles computed so far; other rows are ignored.
        /// </summary>
        void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyEnum.Property.Id == (int)ESLOptions.ESLMethod
                    || e.PropertyEnum.Property.Id == (int)ESLOptions.PreTreatmentPoints
                    || e.PropertyEnum.Property.Id == (int)ESLOptions.PostTreatmentPoints)
                    PopulateTreatmentsGrid();

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Sets up the in-place button each time the grid shows it. For Network it is hidden when
        /// no filter is loaded and otherwise labelled "Clear". For Manage Analyses it is hidden
        /// until _EslID is positive and otherwise labelled "Load".
        /// </summary>
        void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)ESLOptions.Network:
                        if (e.InPlaceCtrl is PropInPlaceButton)
                        {
                            if (RoadFilterBuilder.ID.Equals((short)0))
                                e.InPlaceCtrl.Visible = false;
                            else
                                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Clear";
                        }
                        break;
                    
                    case (int)ESLOptions.SavedAnalyses:
                        if (e.InPlaceCtrl is PropInPlaceButton)
                        {
                            if (_EslID<=0)
                                e.InPlaceCtrl.Visible = false;
                            else
                                (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Load";
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Network "Clear" empties the road filter and its display, then reloads the grid; the sync
        /// in PopulateTreatmentsGrid then clears the database filter too. Manage Analyses "Load"
        /// reloads the analysis with the current _EslID.
        /// </summary>
        void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)ESLOptions.SavedAnalyses:
                        DataSet eslDS = GetAnalysis(_EslID);
                        LoadAnalysis(eslDS);
                        break;

                    case (int)ESLOptions.Network:
                        RoadFilterBuilder.Clear();
                        _SmartPropertyGrid.FindProperty((int)ESLOptions.Network).Property.Value.SetValue(String.Empty);
                        // Hides the button right away, since it would otherwise stay visible after
                        // the filter is gone.
                        _SmartPropertyGrid.InPlaceControl.Hide();

                        PopulateTreatmentsGrid();

                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Runs the hyperlink actions under Network and Manage Analyses. Both filter dialogs return
        /// 0 when nothing is chosen, and in that case the filter and grid stay as they are.
        /// </summary>
        void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                short sFilterID;
                RSMapLayer layer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];
                PropertyEnumerator parentProp = _SmartPropertyGrid.FindProperty((int)ESLOptions.Network);

                
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)ESLOptions.SelectSavedNetwork:
                        // Picks a saved filter for the road layer; a nonzero ID is loaded into the
                        // shared builder, shown on the Network row and applied by reloading the
                        // grid.
                        sFilterID = FilterListForm.GetFilterID(layer.FilterBuilder, this);
                        if (!sFilterID.Equals((short)0))
                        {
                            RoadFilterBuilder.Load(sFilterID);
                            parentProp.Property.Value.SetValue(RoadFilterBuilder.Name);
                            PopulateTreatmentsGrid();
                            
                        }
                        break;
                    
                    case (int)ESLOptions.OpenNetBuilder:
                        sFilterID = FilterBuilderForm.GetFilterID(layer, this);
                        if (!sFilterID.Equals((short)0))
                        {
                            RoadFilterBuilder.Load(sFilterID);
                            parentProp.Property.Value.SetValue(RoadFilterBuilder.Name);
                            PopulateTreatmentsGrid();
                            
                        }
                        break;

                    case (int)ESLOptions.OpenSavedAnalysis:
                        // On OK it remembers the chosen analysis ID and name, which enables the
                        // Load button, and opens it. On any other result _EslID becomes -1 so that
                        // button stays hidden.
                        using (SavedESLForm form = new SavedESLForm(SavedESLForm.SavedFormMode.Load))
                        {
                            form.ShowDialog();
                            if (form.DialogResult.Equals(DialogResult.OK))
                            {
                                _EslID = form.ID;
                                _EslName = form.Name;

                                DataSet eslDS = GetAnalysis(_EslID);
                                LoadAnalysis(eslDS);
                            }
                            else
                            {
                                _EslID = -1;
                            }
                        }
                        break;

                    case (int)ESLOptions.DeleteAnalysis:
                        // Deletes only after the user confirms a choice with OK in the delete
                        // dialog; the analysis on screen, if any, is left as it is.
                        using (SavedESLForm form = new SavedESLForm(SavedESLForm.SavedFormMode.Delete))
                        {
                            form.ShowDialog();
                            if (form.DialogResult.Equals(DialogResult.OK))
                            {
                                DeleteAnalysis(form.ID);
                            }
                        }
                        break;

                    case (int)ESLOptions.SaveAnalysis:
                        break;

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The type converter lets the property grid show each value's Description as its label.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter<ESLSettingsForm.ESLMethod>))]
        public enum ESLMethod
        {
            [System.ComponentModel.Description("Additional Years Until CDP Reached")]
            CDP,
            [System.ComponentModel.Description("Years Until Rating Repeats")]
            Rating,
        }

        /// <summary>
        /// Property IDs for the options grid. Each must be unique, since rows are found and events
        /// dispatched by ID. Options takes the implicit value 0 and the rest are set explicitly to
        /// negative values.
        /// </summary>
        private enum ESLOptions
        {
            [System.ComponentModel.Description("Options")]
            Options,

            [System.ComponentModel.Description("Filter (Optional)")]
            Network = -4,

            [System.ComponentModel.Description("Select a Saved Filter...")]
            SelectSavedNetwork = -5,

            [System.ComponentModel.Description("Open Road Filter Builder...")]
            OpenNetBuilder = -6,

            [System.ComponentModel.Description("Data Points Before Treatment (Minimum)")]
            PreTreatmentPoints = -10,

            [System.ComponentModel.Description("Data Points After Treatment (Minimum)")]
            PostTreatmentPoints = -11,

            [System.ComponentModel.Description("ESL Calculation Method")]
            ESLMethod = -12,

            [System.ComponentModel.Description("Manage Analyses (Optional)")]
            SavedAnalyses = -134,

            [System.ComponentModel.Description("Open a Saved Analysis...")]
            OpenSavedAnalysis = -135,

            [System.ComponentModel.Description("Compare")]
            Compare = -138,

            [System.ComponentModel.Description("Save Analysis...")]
            SaveAnalysis = -136,

            [System.ComponentModel.Description("Delete Analysis...")]
            DeleteAnalysis = -137
        };
        
        private void Form_Shown(Object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The road filter builder belongs to the current view's road layer and outlives this form.
        /// Clearing it here keeps the filter chosen in this form from staying on the map layer.
        /// </summary>
        private void _ESLDisplayFormClosing_Event(object sender, FormClosingEventArgs e)
        {
            try
            {
                RoadFilterBuilder.Clear();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this); ;
            }
        }

        #endregion
       
    }
}
