/*
 * Fills a read-only property grid with the traffic count history of one road segment. UpdateData
 * queries the counts whose stations cover the segment and writes a header category from the first
 * row. It then adds one collapsed subcategory per count, with properties bound to a
 * StationSummaryCount built from that row's station and count IDs. _StationDataManager's current
 * station is checked on every row to mark counts taken at other stations, and errors are shown to
 * the user rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// Docked form that displays the details of the currently selected segment in
    /// Segment Manager. It shows the historical count information.
    /// </summary>
    internal partial class SegmentTCHistoryForm : RSLDCBaseDockableForm
    {
        #region private vars
        private ViewManager _ViewManager;       // A view manager object
        /// <summary>
        /// Read in UpdateData for CurrentStation, which each result row's StationID is compared
        /// against.
        /// </summary>
        private StationDataManager _StationDataManager;
        #endregion 

        #region .ctor
        /// <summary>
        /// Only viewManager is null-checked; stationDataManager is stored as given and first
        /// dereferenced inside UpdateData.
        /// </summary>
        public SegmentTCHistoryForm( ViewManager viewManager,StationDataManager stationDataManager )
        {
            if ( viewManager == null )
            {
                throw new ArgumentNullException( "viewManager" );
            }
            InitializeComponent();
            // Must follow InitializeComponent, because the grid is only created there.
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithoutComments);
            
            _ViewManager = viewManager;
            _StationDataManager = stationDataManager;
        }
        #endregion 
        
        #region event handlers

        private void Form_FormClosing( object sender, FormClosingEventArgs e )
        {
           
        }

        #endregion 

        /// <summary>
        /// Rebuilds the whole grid for the given segment on every call, so it can be called again
        /// whenever the selection changes.
        /// </summary>
        public void UpdateData(int segmentID)
        {
            try
            {
                // Clearing first keeps repeated calls from stacking categories from earlier
                // segments.
                _SmartPropertyGrid.Clear();
                _SmartPropertyGrid.ReadOnlyVisual = VisualHint.SmartPropertyGrid.PropertyGrid.ReadOnlyVisuals.FullEnabled;
                int id = 0;
                // A segment matches a station when both share PRNo and the segment's Bmp and Emp
                // lie inside the station's range; a station covering 1.0 to 3.0 matches a segment
                // from 1.5 to 2.0 but not one from 0.5 to 2.0. DISTINCT drops duplicate rows when
                // several station ranges cover the same segment, and the newest counts come first.
                string strSQL = @"SELECT distinct c.StationID, c.ID, rd.Bmp, rd.Emp, a.FullName AS 'RoadName', tsc.CountDate
                           FROM dbo.TCOUNT_StationCount c
                              INNER JOIN dbo.TCOUNT_StationROADSegs AS ts ON c.StationID = ts.StationID
	                           INNER JOIN dbo.TCOUNT_StationCount tsc ON tsc.StationID=c.StationID AND tsc.ID=c.ID
                              INNER JOIN dbo.ROAD_Segment AS rd ON rd.PRNo = ts.PRNo
                                                               AND rd.Bmp >= ts.Bmp
                                                               AND rd.Emp <= ts.Emp 
	                           LEFT JOIN dbo.ROAD_Alias AS a ON rd.ID = a.SegmentID AND a.IsDefault=1
                           WHERE  rd.ID=@SegmentID
                           ORDER BY tsc.CountDate DESC ";
                // The segment ID is passed as a parameter rather than concatenated into the SQL,
                // and the using block disposes the table.
                using (System.Data.DataTable dataTable = DALUtils.Inline.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo, strSQL,
                    "@SegmentID", segmentID))
                {
                    string RoadName = "";
                    string BMP = "";
                    string EMP = "";
                    // With no rows, a single message category is shown and the method returns
                    // before the styling, label fitting and refresh below.
                    if (dataTable.Rows.Count == 0)
                    {
                        _SmartPropertyGrid.AppendRootCategory(0, "No counts found for selected segment.");
                        return;
                    }
                    // The header uses only the first row. Every row has the same segment ID, so
                    // Bmp and Emp match across rows. RoadName comes from a left join, so a segment
                    // without a default alias gives an empty name.
                    RoadName = dataTable.Rows[0]["RoadName"].ToString();
                    BMP = dataTable.Rows[0]["Bmp"].ToString();
                    EMP = dataTable.Rows[0]["Emp"].ToString();
                    PropertyEnumerator enumerator = _SmartPropertyGrid.AppendRootCategory(0, "Count History: " + RoadName + " (" + BMP + "-" + EMP + ") ");
                    enumerator.Property.Comment="This section contains the history of the traffic volume count history for this segment.";
                    // This instance is replaced on every pass of the loop.
                    StationSummaryCount summaryCount = new StationSummaryCount();
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        // Direct casts require integer columns; anything else throws and is caught
                        // below.
                        id = (int)dr["ID"];
                        int stationid = (int)dr["StationID"];
                        string fromOtherStation = "";
                        summaryCount = new StationSummaryCount(stationid, id);
                        if (_StationDataManager.CurrentStation.ID != stationid)
                        {
                            fromOtherStation = " (from other station)";
                        }
                        // Built from the summary's StartTime, not the query's CountDate, as
                        // month/day/year without zero padding, so single-digit months and days
                        // stay one digit.
                        string countDate = summaryCount.StartTime.Month.ToString() + "/" + summaryCount.StartTime.Day.ToString() + "/" + summaryCount.StartTime.Year.ToString();
                        // Label joins the date, duration, interval, total count and an optional
                        // other-station note. The key is the station ID, so counts from the same
                        // station share it.
                        PropertyEnumerator p1 = _SmartPropertyGrid.AppendSubCategory(enumerator, stationid,countDate+ " (" + summaryCount.Duration + " - " + summaryCount.Interval + ") Count: " + summaryCount.TrafficCountString + fromOtherStation);
                        // Each property binds to the named member of summaryCount and is made
                        // read-only so the grid only displays it.
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Number of Vehicles", summaryCount, "TrafficCountString", "Sum of count detail or, if no detail, a total that was manually entered.").Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Count Type", summaryCount, "CountType", "Type of count that was taken.").Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Recorder Type", summaryCount, "CounterType", "The type of counter for the count.").Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Date Started", summaryCount, "StartTime", "The start date and time of the count.").Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Date Ended", summaryCount, "EndTime", "The end date and time of the count.").Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Duration", summaryCount, "Duration", "The length of the count.").Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Interval", summaryCount, "Interval", "The frequency of the count.").Property.Value.ReadOnly = true;
                        // Peak rows are keyed by the count ID rather than the station ID, and the
                        // mask shows the hour string as hours and minutes.
                        PropertyEnumerator countAMTime = _SmartPropertyGrid.AppendProperty(p1, id, "Peak AM Hour", summaryCount, "PeakAMHourString", "The peak hour of the count in the AM.");
                        countAMTime.Property.Look = new PropertyMaskedEditLook("00:00");
                        countAMTime.Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, id, "Peak AM Count", summaryCount, "PeakAMCount", "The peak hour count in the AM.").Property.Value.ReadOnly = true;
                        PropertyEnumerator countPMTime = _SmartPropertyGrid.AppendProperty(p1, id, "Peak PM Hour", summaryCount, "PeakPMHourString", "The peak hour of the count in the PM.");
                        countPMTime.Property.Look = new PropertyMaskedEditLook("00:00");
                        countPMTime.Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, id, "Peak PM Count", summaryCount, "PeakPMCount", "The peak hour count in the PM.").Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Lanes Counted", summaryCount, "LaneCounted", "Directional description of which lanes were counted.").Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Number of Lanes", summaryCount, "LanesString", "The amount of lanes that had counts taken.").Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Lane of Travel", summaryCount, "LaneOfTravel", "Whether all or a specific lane was counted.").Property.Value.ReadOnly = true;
                        _SmartPropertyGrid.AppendProperty(p1, stationid, "Source", summaryCount, "Source", "The agency that performed the collection. (Region, County, City, Consultant, etc.)").Property.Value.ReadOnly = true;
                        // Subcategories start collapsed, so only the one-line summaries show until
                        // the user expands one.
                        _SmartPropertyGrid.ExpandProperty(p1, false);
                    }

                }
                _SmartPropertyGrid.SelectedBackColor = System.Drawing.Color.DodgerBlue;
                // Fits the label column to the labels that were just added.
                _SmartPropertyGrid.AdjustLabelColumn();
                _SmartPropertyGrid.Refresh();
            }
            catch (Exception ex)
            {
                // Any failure, including a database error partway through, is shown to the user;
                // the grid keeps whatever had been added so far.
                CommonUtils.DisplayException(ex);
            }
        }

        private void _SmartPropertyGrid_PropertyExpanded( object sender, PropertyExpandedEventArgs e )
        {
            // Expanding reveals labels that were hidden, so the column is fitted again.
            _SmartPropertyGrid.AdjustLabelColumn();
        }
    }
}
