/*
 * Loads the detail rows of one station count into a BindingList of StationDetailCount objects.
 * GetStationCountDetailList runs an inline parameterised SELECT through Inline.GetDataTable. It
 * then turns each DataRow into an object and resolves the stored CountHour number through
 * Lookups.CountHourAllLookup.
 */
using System;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    ///     Data Access Layer For StationDetailCount
    /// </summary>
    public class StationDetailCountDAL : DALBase, IStationDetailCountDAL
    {
        #region Constructors

        public StationDetailCountDAL (IDBConnectionProvider connectionProvider)
                : base(connectionProvider)
        {
        }

        #endregion Constructors

        #region IStationDetailCountDAL Members

        ///Used to obtain a list of StationDetailCounts for a given station and count ID.
        public BindingList<StationDetailCount> GetStationCountDetailList (int stationId, int stationCountId)
        {
            // An empty list is returned when no row matches both IDs.
            BindingList<StationDetailCount> list = new BindingList<StationDetailCount>();

            // A row must match both the station and the count to be returned. There is no ORDER
            // BY, so rows come back in whatever order the server produces.
            string sql = @"SELECT [ID], [StationID], [StationCountID], [CountDate], [CountHour], [TrafficCount] 
                                                                                          FROM [TCOUNT_StationCountDetail]
                                                                                          WHERE StationID = @StationID AND StationCountID = @StationCountID";

            // The DataTable is disposed when the block ends; the returned list holds only the
            // objects built from it.
            using (
                    System.Data.DataTable dt = Inline.GetDataTable(ConnectionProvider, sql,
                            "@StationID", stationId,
                            "@StationCountID", stationCountId)
                    )
            {
                foreach (System.Data.DataRow r in dt.Rows)
                {
                    // Each column goes through ToString and Parse, so a NULL column becomes an
                    // empty string and makes Int32.Parse or DateTime.Parse throw FormatException.
                    int ID = Int32.Parse(r["ID"].ToString());
                    int StationID = Int32.Parse(r["StationID"].ToString());
                    int StationCountID = Int32.Parse(r["StationCountID"].ToString());
                    DateTime CountDate = DateTime.Parse(r["CountDate"].ToString());
                    // The stored hour number is looked up by ID. What comes back for an ID missing
                    // from the lookup depends on GetByID.
                    CountHourLookupValue CountHour = Lookups.CountHourAllLookup.GetByID(Int32.Parse(r["CountHour"].ToString()));
                    int TrafficCount = Int32.Parse(r["TrafficCount"].ToString());

                    list.Add(new StationDetailCount(ID, StationID, StationCountID, CountDate, CountHour, TrafficCount));
                }
            }

            return list;
        }

        public void Save (StationDetailCount stationDetailCount)
        {
            throw new NotImplementedException();
        }

        #endregion IStationDetailCountDAL Members
    }
}
