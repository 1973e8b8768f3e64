/*
 * Reads a station's most recent AADT value through the TCOUNT_GetAADTLatestYear stored procedure.
 * GetLatestAADT builds a StationAADT with zeroed counts and a fixed date. It then asks
 * GetLatestYear for the newest AADT row and copies that row's count and year onto the object. When
 * the procedure returns no row, both values stay 0.
 */
using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.TrafficCount.OM;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    ///     Data Access Layer Class For StationAADT
    /// </summary>
    public class StationAADTDAL : DALBase, IStationAADTDAL
    {
        public StationAADTDAL (IDBConnectionProvider connectionProvider)
                : base(connectionProvider)
        {
        }

        #region IStationAADTDAL Members

        public StationAADT GetLatestAADT (int stationID)
        {
            // The object starts with zeros and a date parsed from a fixed literal. Only AADT and
            // AADTYear are overwritten below, so every other constructor value reaches the caller
            // unchanged, and the Source read by GetLatestYear is not copied.
            StationAADT stationAADT = new StationAADT(stationID, 0, 0, 0, DateTime.Parse(@"1/1/1900 12:00:00 AM"),
                    string.Empty);
            StationAADT.AADTData latestAADTYear = GetLatestYear(stationID, stationAADT);
            stationAADT.AADT = latestAADTYear.AADT;
            stationAADT.AADTYear = latestAADTYear.AADTYear;
            return stationAADT;
        }

        public StationAADT.AADTData GetLatestYear (int stationID, StationAADT stationAADT)
        {
            // These defaults cover the no-row case: the caller gets AADT 0, year 0 and a null
            // Source if the procedure returns nothing.
            StationAADT.AADTData aadtData = default (StationAADT.AADTData);
            aadtData.AADT = 0;
            aadtData.AADTYear = 0;

            using (var connection = ConnectionProvider.CreateConnection(true))
            {
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.CommandText = "TCOUNT_GetAADTLatestYear";
                    cmd.AddParameterWithValue("@ID", stationID);
                    // SingleRow limits the read to the first result row. The unboxing casts below
                    // need AADT to arrive as int and AADTYear as smallint, and a NULL in either
                    // column throws InvalidCastException.
                    using (var reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleRow))
                    {
                        if (reader.Read())
                        {
                            aadtData.AADT = (int)reader["AADT"];
                            aadtData.AADTYear = (short)reader["AADTYear"];
                            aadtData.Source = reader["Source"].ToString();
                        }
                        reader.Close();
                    }
                }
                connection.Close();
            }

            return aadtData;
        }

        public void Save (StationAADT stationAADT)
        {
            throw new NotImplementedException();
        }

        #endregion IStationAADTDAL Members
    }
}
