/*
 * Reads, updates and deletes station count summaries kept in TCOUNT_StationCount, opening a fresh
 * connection from the constructor's ConnectionProvider in each method.
 * GetStationSummaryCountByStation lists a station's count IDs with TCOUNT_ListCountsByStation and
 * calls GetSummaryCount for each ID. GetSummaryCount reads the full row with an inline SELECT and
 * turns its code columns into lookup values. Save writes the object back with an inline UPDATE and
 * recomputes EndTime from StartTime and the duration through CalcEndDate.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Core;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    ///     Data Access Layer For StationSummaryCount
    /// </summary>
    public class StationSummaryCountDAL : DALBase, IStationSummaryCountDAL
    {
        #region Constructors

        public StationSummaryCountDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        #region IStationSummaryCountDAL Members

        /// deletes a station count record from the summary table, and any count records for that count from the count detail table
        public void Delete(int stationID, int countID)
        {
            // Both IDs are handed to TCOUNT_CountDelete, which does all the deleting in one call.
            // Disposing the connection at the end of the using block also closes it.
            using (DbConnection cn = ConnectionProvider.CreateConnection(true))
            {
                cn.Open();
                using (DbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_CountDelete";
                    cmd.AddParameterWithValue("@StationID", stationID);
                    cmd.AddParameterWithValue("@CountID", countID);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        ///     Retrieves a collection of StationSummaryCount entities for update.
        /// </summary>
        /// <param name="staionID">The associated station's ID</param>
        public BindingList<StationSummaryCount> GetStationSummaryCountByStation(int staionID)
        {
            // Stays empty when the station has no counts.
            BindingList<StationSummaryCount> list = new BindingList<StationSummaryCount>();

            using (DbConnection cn = ConnectionProvider.CreateConnection(true))
            {
                cn.Open();

                using (DbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = "TCOUNT_ListCountsByStation";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.AddParameterWithValue("@StationID", staionID);
                    // This reader stays open while each GetSummaryCount call opens its own
                    // connection. A station with 5 counts therefore uses 1 listing connection plus
                    // 5 short-lived ones, one at a time.
                    using (DbDataReader dr = cmd.ExecuteReader())
                    {

                        while (dr.Read())
                        {
                            // Only the ID column is used from the listing, and the unboxing cast
                            // needs it to arrive as int.
                            int countId = (int)dr["ID"];

                            // If the second query finds no row, GetSummaryCount returns null, and
                            // that null is added to the list as it is.
                            StationSummaryCount count = this.GetSummaryCount(staionID, countId);

                            list.Add(count);
                        }

                        dr.Close();
                    }

                }

                cn.Close();
            }
            return list;
        }

        /// <summary>
        ///     Retrieves a StationSummaryCounts entity for editing.
        /// </summary>
        /// <param name="stationID">The associated station's primary key.</param>
        /// <param name="stationCountID">The primary key of the count we want to edit.</param>
        public StationSummaryCount GetSummaryCount (int stationID, int stationCountID)
        {
            // Stays null when no row matches both the station and the count ID, so the caller
            // receives null rather than an exception.
            StationSummaryCount summaryCount = null;

            using (var cn = ConnectionProvider.CreateConnection(true))
            {
                cn.Open();

                using (DbCommand cmd = cn.CreateCommand())
                {
                    // ISNULL maps a NULL Source to an empty string, which lets the (string) cast
                    // below succeed.
                    string sql = @"SELECT [StationID]
                                    ,[ID]
                                    ,[CountType]
                                    ,[CounterType]
                                    ,[CountDate]
                                    ,[NumberOfLanes]
                                    ,[CountLane]
                                    ,[TrafficCount]
	                                 ,[StartTime]
                                    ,[EndTime]
                                    ,[Duration]
                                    ,[Interval]
                                    ,[LaneOfTravel]
                                    ,ISNULL([Source],'') as Source
                                    ,PeakAMHour
	                                 ,PeakAMCount
	                                 ,PeakPMHour
	                                 ,PeakPMCount
                              FROM [dbo].[TCOUNT_StationCount]
                              WHERE StationID = @StationID and ID = @ID";

                    cmd.CommandText = sql;
                    cmd.CommandType = CommandType.Text;
                    cmd.AddParameterWithValue("@ID", stationCountID);
                    cmd.AddParameterWithValue("@StationID", stationID);

                    // At most one row is read; StationID and ID together pick out a single count.
                    using (DbDataReader dr = cmd.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (dr.Read())
                        {
                            // ID and StationID come from the arguments, not the row. Code columns
                            // go through ToString, int.Parse and GetByID, while the other columns
                            // are unboxed directly. NumberOfLanes, PeakAMHour and PeakPMHour must
                            // arrive as smallint and the count columns as int, or the cast throws
                            // InvalidCastException. A NULL in any unboxed column also throws.
                            summaryCount = new StationSummaryCount
                            {
                                ID = stationCountID,
                                StationID = stationID,
                                CountType = Lookups.CountTypeLookup.GetByID(int.Parse(dr["CountType"].ToString())),
                                Lanes = (short)dr["NumberofLanes"],
                                Date = (DateTime)dr["CountDate"],
                                TrafficCount = (int)dr["TrafficCount"],
                                LaneCounted = Lookups.CountLaneLookup.GetByID(int.Parse(dr["CountLane"].ToString())),
                                StartTime = (DateTime)dr["StartTime"],
                                EndTime = (DateTime)dr["EndTime"],
                                Duration = Lookups.CountDurationLookup.GetByID(int.Parse(dr["Duration"].ToString())),
                                Interval = Lookups.CountIntervalLookup.GetByID(int.Parse(dr["Interval"].ToString())),
                                CounterType = Lookups.CounterTypeLookup.GetByID(int.Parse(dr["CounterType"].ToString())),
                                LaneOfTravel = Lookups.CountLaneOfTravelLookup.GetByID(int.Parse(dr["LaneOfTravel"].ToString())),
                                Source = (string)dr["Source"],
                                PeakAMHour = (short)dr["PeakAMHour"],
                                PeakAMCount = (int)dr["PeakAMCount"],
                                PeakPMHour = (short)dr["PeakPMHour"],
                                PeakPMCount = (int)dr["PeakPMCount"]
                            };
                        }
                        dr.Close();
                    }
                }

                cn.Close();
            }

            return summaryCount;
        }

        /// <summary>
        ///     Save the Station Count.
        /// </summary>
        /// <param name="stationSummaryCount">
        ///     The station count that has changes that need to be saved.
        /// </param>
        public void Save (StationSummaryCount stationSummaryCount)
        {
            using (DbConnection cn = ConnectionProvider.CreateConnection(true))
            {
                cn.Open();

                using (DbCommand cmd = cn.CreateCommand())
                {
                    // The WHERE clause matches both StationID and ID, so a count is updated only
                    // under its own station. If no row matches, nothing changes, and no error is
                    // raised because the affected-row count is not checked.
                    string sql = @"UPDATE [dbo].[TCOUNT_StationCount]
	                           SET [CountType] = @CountType
		                          ,[CounterType] = @CounterType
		                          ,[CountDate] = @CountDate
		                          ,[NumberOfLanes] = @NoOfLanes
		                          ,[CountLane] = @CountLane
		                          ,[TrafficCount] = @TrafficCount
		                          ,[StartTime] = @StartTime
		                          ,[EndTime] = @EndTime
		                          ,[Duration] = @Duration
		                          ,[Interval] = @Interval
		                          ,[LaneOfTravel] = @LaneOfTravel
		                          ,[Source] = @Source
                                ,[PeakAMHour] = @PeakAMHour
                                ,[PeakAMCount] = @PeakAMCount
                                ,[PeakPMHour] = @PeakPMHour
                                ,[PeakPMCount] = @PeakPMCount
	                        WHERE [StationID] = @StationID
	                          AND [ID] = @ID ";

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;

                    cmd.AddParameterWithValue("@StationID", stationSummaryCount.StationID);
                    cmd.AddParameterWithValue("@ID", stationSummaryCount.ID);
                    // Lookup properties are saved as their IDs. CountType, CounterType,
                    // LaneCounted, Duration, Interval and LaneOfTravel must therefore all be set,
                    // or the .ID access throws NullReferenceException.
                    cmd.AddParameterWithValue("@CountType", stationSummaryCount.CountType.ID);
                    cmd.AddParameterWithValue("@CounterType", stationSummaryCount.CounterType.ID);
                    cmd.AddParameterWithValue("@CountDate", stationSummaryCount.Date);
                    cmd.AddParameterWithValue("@NoOfLanes", stationSummaryCount.Lanes);
                    cmd.AddParameterWithValue("@TrafficCount", stationSummaryCount.TrafficCount);
                    cmd.AddParameterWithValue("@CountLane", stationSummaryCount.LaneCounted.ID);
                    cmd.AddParameterWithValue("@StartTime", stationSummaryCount.StartTime);
                    // EndTime is computed from StartTime and Duration, so any EndTime the caller
                    // set on the object is not saved.
                    cmd.AddParameterWithValue("@EndTime", this.CalcEndDate(stationSummaryCount.StartTime, stationSummaryCount.Duration));
                    cmd.AddParameterWithValue("@Duration", stationSummaryCount.Duration.ID);
                    cmd.AddParameterWithValue("@Interval", stationSummaryCount.Interval.ID);
                    cmd.AddParameterWithValue("@LaneOfTravel", stationSummaryCount.LaneOfTravel.ID);
                    cmd.AddParameterWithValue("@Source", stationSummaryCount.Source);
                    cmd.AddParameterWithValue("@PeakAMHour", stationSummaryCount.PeakAMHour);
                    cmd.AddParameterWithValue("@PeakAMCount", stationSummaryCount.PeakAMCount);
                    cmd.AddParameterWithValue("@PeakPMHour", stationSummaryCount.PeakPMHour);
                    cmd.AddParameterWithValue("@PeakPMCount", stationSummaryCount.PeakPMCount);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        ///     Calculates the end date of the count
        /// </summary>
        private DateTime CalcEndDate (DateTime _StartDate, CountDurationLookupValue Duration)
        {
            // A description that matches no case falls through the switch and leaves the end equal
            // to the start.
            DateTime endDate = _StartDate;

            // The match is on the exact Description text, so different wording in the lookup data
            // changes the result.
            switch (Duration.Description)
            {
                case "24 Hour":
                    // For example, a start at 08:00 gives an end at 08:00 on the following day.
                    endDate = _StartDate.AddDays(1);
                    break;

                case "48 Hour":
                    endDate = _StartDate.AddDays(2);
                    break;

                case "3 Day":
                case "4 Day":
                case "5 Day":
                case "6 Day":
                case "7 Day":
                    // The first character of Duration.ToString(), not of Description, is parsed as
                    // the number of days, so that string must start with a digit. With a leading
                    // "5", the end is the start plus 5 days.
                    int i = Int32.Parse(Duration.ToString().Substring(0, 1));
                    endDate = _StartDate.AddDays(i);
                    break;
            }

            return endDate;
        }

        #endregion IStationSummaryCountDAL Members

        #region IStationSummaryCountDAL Members

        /// <summary>
        /// This is implemented explicitly, so it can only be called through a reference typed as
        /// IStationSummaryCountDAL.
        /// </summary>
        void IStationSummaryCountDAL.Create(StationSummaryCount summaryCount)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region IAssetActivityDAL<StationSummaryCount> Members

        /// <summary>
        /// Both overloads are explicit implementations and can only be reached through an
        /// IAssetActivityDAL&lt;StationSummaryCount&gt; reference.
        /// </summary>
        ObservableCollection<StationSummaryCount> IAssetActivityDAL<StationSummaryCount>.LoadActivities(int assetID)
        {
            throw new NotImplementedException();
        }

        ObservableCollection<StationSummaryCount> IAssetActivityDAL<StationSummaryCount>.LoadActivities(int assetID, int subAssetID)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
