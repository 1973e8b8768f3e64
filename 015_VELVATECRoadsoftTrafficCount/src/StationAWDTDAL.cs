/*
 * Looks up a station's latest AWDT figure through the TCOUNT_GetAWDTLatestYear stored procedure.
 * GetLatestAWDT creates a StationAWDT with zero values, asks GetLatestYear for the newest row and
 * copies that row's AWDT and year across. When no row comes back, both values remain 0. The class
 * is internal, and the data access layer entry point hands it out as IStationAWDTDAL.
 */
using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    ///     Data Access Layer Class for AWDT
    /// </summary>
    internal class StationAWDTDAL : DALBase, IStationAWDTDAL
    {
        public StationAWDTDAL (IDBConnectionProvider connectionProvider)
                : base(connectionProvider)
        {
        }

        #region IStationAWDTDAL Members

        public StationAWDT.AWDTData GetLatestYear (int stationID)
        {
            // This struct local is left uninitialised, so definite assignment requires both fields
            // to be set before the method can return it.
            StationAWDT.AWDTData result;
            result.AWDT = 0;
            result.AWDTYear = 0;

            using (var connection = ConnectionProvider.CreateConnection(true))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_GetAWDTLatestYear";
                    cmd.AddParameterWithValue("@ID", stationID);
                    // Only the first row is read. AWDT must arrive as int and AWDTYear as
                    // smallint, and a NULL in either column throws InvalidCastException.
                    using (var reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleRow))
                    {
                        if (reader.Read())
                        {
                            result.AWDT = (int)reader["AWDT"];
                            result.AWDTYear = (short)reader["AWDTYear"];
                        }
                        reader.Close();
                    }

                }
                connection.Close();
            }

            return result;
        }

        public StationAWDT GetLatestAWDT (int stationID)
        {
            var result = new StationAWDT(stationID, 0, 0);
            StationAWDT.AWDTData latestYear = GetLatestYear(stationID);

            result.AWDT = latestYear.AWDT;
            result.AWDTYear = latestYear.AWDTYear;
            return result;
        }

        public void Save (StationAWDT stationAWDT)
        {
            throw new NotImplementedException();
        }

        #endregion IStationAWDTDAL Members
    }
}
