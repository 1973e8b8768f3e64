/*
 * Deletes, reads and updates station records. Delete and GetStation run on
 * OMDAL.ConnectionProvider, which comes from the static import, rather than on the provider passed
 * to the constructor. Save runs its update inside DALBase.ExecuteDbTransaction, using the global
 * user's connection info.
 */
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Common.DB.DALUtils;
using static VELVATEC.Roadsoft.TrafficCount.OM.DAL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// Data Access Layer Class for Station
    /// </summary>
    public class StationDAL : DALBase, IStationDAL
    {
        #region Constructors

        //constructor
        public StationDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        #region IStationDAL Members

        //delete TCOUNT_Station entities
        public void Delete(int stationID)
        {
            // TCOUNT_OrphanDelete runs first as its own call. Only after it finishes does the
            // inline batch remove the station's rows.
            Procs.ExecuteNonQuery(OMDAL.ConnectionProvider, "TCOUNT_OrphanDelete",
                                   "@StationID", stationID);

            // Both statements match on the same @ID, so one parameter serves the whole batch. The
            // custom-fields rows are deleted before the station row.
            string sql = @"DELETE FROM dbo.TCOUNT_StationCustomFields WHERE ID = @ID;
                        DELETE FROM [dbo].[TCOUNT_Station] WHERE ID = @ID ";

            Inline.ExecuteNonQuery(OMDAL.ConnectionProvider, sql,
                                    "@ID", stationID);


        }

        //from GetStation
        public System.Data.DataTable GetStation(int stationID)
        {
            // Returns the procedure's rows as a raw DataTable; nothing here maps them to a Station
            // object.
            return Procs.GetDataTable(OMDAL.ConnectionProvider, "TCOUNT_GetStation", "@ID", stationID);
        }

        /// <summary>
        /// Saves the editable fields of a station.
        /// </summary>
        public void Save(Station station)
        {
            // The update runs on the transaction object passed into the lambda, and
            // ExecuteDbTransaction decides how that transaction ends.
            DALBase.ExecuteDbTransaction((transaction) =>
            {
                // Some parameter names differ from the property names, for example MilePoint goes
                // to @MP and UserStationID goes to @UserStatID, so renaming either side must keep
                // the pairing.
                Procs.ExecuteNonQuery(transaction, "TCOUNT_UpdateStation",
                                        "@ID", station.ID,
                                        "@HPMS", station.HPMSStation,
                                        "@Memo", station.Memo,
                                        "@MP", station.MilePoint,
                                        "@RefMiles", station.RefMiles,
                                        "@Latitude", station.Latitude,
                                        "@Longitude", station.Longitude,
                                        "@GPS", station.GPSLocation,
                                        "@PRNo", station.PRNo,
                                        "@PtID", station.PtID,
                                        "@FWSegID", station.FWSegID,
                                        "@UserStatID", station.UserStationID,
                                        "@Commercial", station.Commercial);
            }, CoreUtils.GlobalUserInfo.ConnectionInfo
            );
        }

        #endregion IStationDAL Members
    }
}
