/*
 * Lets the user pick a from/to year range and build a road filter, then opens the trend graph
 * dialog with those choices. Load fills both year lists from the road history dates and restores
 * the saved years. Run checks the years and that any history exists, populates the filter, shows
 * the display form and saves the years for next time. Closing the form deletes the filter rows
 * stored for the Road layer and the current session.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.LegacySync;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.UTM;


namespace VELVATEC.Roadsoft.Road
{

    public partial class SurfaceConditionTrendFilterForm : RSLDCBaseForm
    {
        /// <summary>
        /// Lower bound for both years in Run; a year that fails to parse stays 0 and is rejected by
        /// this bound.
        /// </summary>
        public const Int16 OLDEST_YEAR = 1900;
        public const string BAD_YEAR = "Year range must fall within 1900-current year.";
        public const string INVALID_YEAR = "Invalid Year";

        # region Data Members

        private FilterBuilder _FilterBuilder;
        /// <summary>
        /// Fixed to Road in the constructor and used as the LayerID when FormClosed deletes the
        /// filter rows.
        /// </summary>
        protected RoadsoftLayerType _RSLayerType;

        /// <summary>
        /// Year settings read and defaulted in Load, then written back by Run after the graph
        /// closes.
        /// </summary>
        private SurfaceConditionTrendFormSettings _Settings;

        # endregion


        # region Constructors

        internal SurfaceConditionTrendFilterForm(FilterBuilder filterBuilder, RoadModuleSettings settings)
        {
            InitializeComponent();
            _Cancel.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _Run.Image = VELVATEC.Roadsoft.Road.Properties.Resources.apply;
            _FilterBuilder = filterBuilder;
            _RSLayerType = RoadsoftLayerType.Road;

            _Settings = settings.SurfaceConditionTrendSettings;
        }

        # endregion

        private void SurfaceConditionTrendFilterForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Load dates
                Int16 oldestYear = 0;
                // The query yields 0 when ROAD_History has no dated rows, and a failed parse also
                // leaves 0, so either case takes the six-year fallback below.
                Int16.TryParse(VELVATEC.Common.DB.DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT IsNull(YEAR(Min(RSMDate)), 0) as RateYear FROM ROAD_History ", null).ToString(), out oldestYear);
                List<Int16> fromDates = new List<Int16>();
                List<Int16> toDates = new List<Int16>();
                if (oldestYear > 0)
                {
                    // Lists run newest first, from the current year down to the oldest history
                    // year; both lists get the same years.
                    for (Int16 StartYear = (Int16)DateTime.Now.Year; StartYear >= oldestYear; StartYear--)
                    {
                        fromDates.Add(StartYear);
                        toDates.Add(StartYear);
                    }
                }
                else
                {
                    // Fallback when no history year was found: if the current year is Y, the lists
                    // hold Y down to Y-5, six entries.
                    for (Int16 StartYear = (Int16)DateTime.Now.Year; StartYear >= DateTime.Now.Year - 5; StartYear--)
                    {
                        fromDates.Add(StartYear);
                        toDates.Add(StartYear);
                    }
                }
                // Each box gets its own list so that picking in one box does not move the other.
                _cboBoxFrom.DataSource = fromDates;
                _cboBoxTo.DataSource = toDates;

                // restore settings
                if (_Settings.YearFrom == 0)
                {
                    // default to the sixth most recent year in the list
                    int yearFrom = 0;
                    // Index 5 is the sixth newest year; with fewer entries the oldest year is
                    // used, e.g. three entries Y, Y-1, Y-2 give Y-2.
                    if (_cboBoxFrom.Items.Count >= 6)
                        yearFrom = Int16.Parse(_cboBoxFrom.Items[5].ToString());
                    else
                        yearFrom = Int16.Parse(_cboBoxFrom.Items[_cboBoxFrom.Items.Count - 1].ToString());
                    _Settings.YearFrom = yearFrom;
                }
                // Index 0 is always the current year, since both lists start there.
                if (_Settings.YearTo == 0)
                    _Settings.YearTo = Int16.Parse(_cboBoxTo.Items[0].ToString());
                _cboBoxFrom.Text = _Settings.YearFrom.ToString();
                _cboBoxTo.Text = _Settings.YearTo.ToString();

                // now initialize the filter builder
                _FilterBuilderControl.Initialize(_FilterBuilder);
            }
            catch (Exception exc)
            {
                // On any load failure, Run and the filter builder are disabled so a graph can't
                // start from a half-set-up form.
                CommonUtils.DisplayException(exc, this);
                _Run.Enabled = false;
                _FilterBuilderControl.Enabled = false;
            }
        }

        private void _Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        private void _Run_Click(object sender, EventArgs e)
        {
            try
            {
                Int16 fromInt16 = 0;
                Int16.TryParse(_cboBoxFrom.Text.ToString(), out fromInt16);
                // Empty text, text that doesn't parse, or a year outside 1900 to the current year
                // is rejected before any database work.
                if (_cboBoxFrom.Text.Length <= 0 || fromInt16 < OLDEST_YEAR || fromInt16 > DateTime.Now.Year)
                {
                    MessageBox.Show(BAD_YEAR, INVALID_YEAR, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Int16 toInt16 = 0;
                Int16.TryParse(_cboBoxTo.Text.ToString(), out toInt16);
                if (_cboBoxTo.Text.Length <= 0 || toInt16 < OLDEST_YEAR || toInt16 > DateTime.Now.Year)
                {
                    MessageBox.Show(BAD_YEAR, INVALID_YEAR, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Both years may be equal, which graphs a single year; only a reversed range is
                // refused.
                if (fromInt16 > toInt16)
                {
                    MessageBox.Show(BAD_YEAR, INVALID_YEAR, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // last check, make sure we have ratings to display for this graet
                object count = VELVATEC.Common.DB.DALUtils.Inline.GetScalar(
                    CoreUtils.GlobalUserInfo.ConnectionInfo, "Select Count(*) as rowcnt from ROAD_History ");
                // Counts the whole ROAD_History table, not only rows inside the chosen years or
                // filter.
                int totalRowCount = (count == null || count == DBNull.Value) ? 0 : Convert.ToInt32(count);
                if (totalRowCount == 0)
                {
                    MessageBox.Show(this, "No rating history found to use for graph.", "No Rating History", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // all is valid, display graph
                _FilterBuilder.PopulateFilter_LegacySync();

                // show form
                using (SurfaceConditionTrendDisplayForm graphForm = new SurfaceConditionTrendDisplayForm(_Settings, _FilterBuilder, fromInt16, toInt16))
                {
                    // Shown modally; the settings below are saved only after the graph form closes
                    // and only when every check above passed.
                    graphForm.ShowDialog(this);
                }

                // Save setting for next time this graph is opened
                _Settings.YearFrom = Int32.Parse(_cboBoxFrom.Text);
                // The year text was already checked above, so these parses take the same values
                // the graph used.
                _Settings.YearTo = Int32.Parse(_cboBoxTo.Text);
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        private void SurfaceConditionTrendFilterForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Both deletes match rows by this session ID and the Road layer ID; the criteria
                // table is cleared first, then FILTER_LegacySync.
                string guid = CoreUtils.GlobalUserInfo.GetSessionIDString();
                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "DELETE FROM dbo.FILTER_LegacySyncCriteria WHERE [LayerID]=@layerID AND [UserSessionID]=@sessionID;",
                    "@layerID", (short)_RSLayerType, "@sessionID", guid);

                VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "DELETE FROM dbo.FILTER_LegacySync WHERE [LayerID]=@layerID AND [UserSessionID]=@sessionID;",
                    "@layerID", (short)_RSLayerType, "@sessionID", guid);
            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }
    }
}
