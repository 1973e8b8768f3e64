/*
 * Reads and inserts ADT records for a station through dbo stored procedures run by the Procs
 * helper. GetLatestADT starts from a StationADT with today's date and zero counts, then replaces
 * ADT and ADTDate with the values that GetLatestDate returns. Create writes one record through
 * dbo.TCOUNT_ADTInsert.
 */
using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    ///     Data Access Layer Class for ADT
    /// </summary>
    public class StationADTDAL : DALBase, IStationADTDAL
    {
        public StationADTDAL (IDBConnectionProvider connectionProvider)
                : base(connectionProvider)
        {
        }

        #region IStationADTDAL Members

        public StationADT.ADTData GetLatestDate (int stationID)
        {
            // With no row, the result holds ADT 0 and DateTime.MinValue.
            StationADT.ADTData result = new StationADT.ADTData();
            result.ADT = 0;
            result.ADTDate = DateTime.MinValue;

            DataRow dr;

            dr = Procs.GetDataRow(ConnectionProvider, "dbo.TCOUNT_GetADTLatestDate", "@ID", stationID);

            if (dr != null)
            {
                // A NULL column becomes an empty string through ToString, and Int32.Parse or
                // DateTime.Parse then throws FormatException.
                result.ADT = Int32.Parse(dr["ADT"].ToString());
                result.ADTDate = DateTime.Parse(dr["ADTDate"].ToString());
            }
            return result;
        }

        public StationADT GetLatestADT (int stationID)
        {
            // Today's date is overwritten below, so a station with no ADT row gets
            // DateTime.MinValue rather than today.
            var result = new StationADT(stationID, DateTime.Now.Date, 0, true, 0);
            StationADT.ADTData latestYear = GetLatestDate(stationID);

            result.ADT = latestYear.ADT;
            result.ADTDate = latestYear.ADTDate;

            return result;
        }

        public void Save (StationADT stationADT)
        {
            throw new NotImplementedException();
        }

        public void Create (StationADT stationADT)
        {
            // Parameters are given as alternating name/value pairs, and each value is written
            // exactly as it stands on the object.
            Procs.ExecuteNonQuery(ConnectionProvider, "dbo.TCOUNT_ADTInsert",
                    "@ID", stationADT.StationID,
                    "@adtDate", stationADT.ADTDate,
                    "@ADT", stationADT.ADT,
                    "@Actual", stationADT.Actual,
                    "@CountID", stationADT.CountID);
        }

        #endregion IStationADTDAL Members
    }
}
