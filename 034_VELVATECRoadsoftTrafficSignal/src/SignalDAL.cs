/*
 * Handles traffic signal rows through stored procedures: deleting a location or a signal, reading
 * one signal, counting the signals that share its pole or span, and saving a signal's inventory
 * fields followed by its custom fields. The two delete methods wrap any exception in a
 * TrafficSignalOMException that keeps the original as its inner exception, while the reads let
 * exceptions pass. Save runs the inventory update first and only then asks the custom field
 * collection to save itself, so a failure in the update leaves the custom fields unsaved.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// Traffic Signal data access layer.
    /// </summary>
    public class SignalDAL : DALBase, ISignalDAL
    {
        #region  ---- Constructors ----

        public SignalDAL(IDBConnectionProvider connectionProvider)
             : base(connectionProvider)
        {
        }


        #endregion

        /// <summary>
        /// Delete the specified traffic signal location (and its associated signals and signal faces)
        /// Only works if no signals are at that location anymore.  For use in a cleanup function.
        /// </summary>
        /// <param name="locationID">Location ID</param>
        public void DeleteLocation(int locationID)
        {
            // Any failure inside the procedure call, including a database error, is caught and
            // rethrown below with a fixed message.
            try
            {
                // deletes the location if it is empty of signals.
                Procs.ExecuteNonQuery(this.ConnectionProvider,
                                                               "SIGNAL_Location_Delete",
                                                               "@LocationID", locationID);

            }
            catch (Exception ex)
            {
                throw new TrafficSignalOMException("Failed deleting Traffic Signal Location from the database.", ex);
            }
        }

        /// <summary>
        /// Delete the traffic signal (and its faces and associated location).
        /// </summary>
        /// <param name="signalID">Signal ID</param>
        public int DeleteSignal(int signalID)
        {
            int returnValue = 0;

            try
            {
                List<IDbDataParameter> output = new List<IDbDataParameter>();

                // @SignalCount is declared as an output Int parameter so the procedure can hand a
                // count back alongside the delete. Its name must match the one the procedure
                // declares.
                SqlParameter outputParam = new SqlParameter("@SignalCount", SqlDbType.Int);
                outputParam.Direction = ParameterDirection.Output;
                output.Add(outputParam);

                // The output list is passed separately from the name/value input pairs, so
                // @SignalID goes in and @SignalCount comes back on the same SqlParameter object.
                Procs.ExecuteNonQueryWithOutput(this.ConnectionProvider, "SIGNAL_Delete", output, "@SignalID", signalID);

                // Value is read after the call. A DBNull or null here makes the int cast throw,
                // which the catch below wraps like any database failure.
                returnValue = (int)outputParam.Value;
            }
            catch (Exception ex)
            {
                throw new TrafficSignalOMException("Failed deleting Traffic Signal from the database.", ex);
            }

            // Returns the count the procedure reported, for example 2 if it set @SignalCount to 2.
            // The initial 0 is only returned when the procedure itself reports 0, because a failed
            // read throws.
            return returnValue;
        }

        public DataTable GetTrafficSignal(int signalID)
        {
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_GetTrafficSignal", "@SignalID", signalID);
        }

        public int GetSignalCountOnPole(int signalID)
        {
            int iSignalCount = 0;

            // GetScalar's result is cast to int? so that a null result becomes 0 through
            // GetValueOrDefault, while a returned 3 stays 3.
            iSignalCount = ((int?)Procs.GetScalar(this.ConnectionProvider, true, "SIGNAL_GetSignalCountOnPole", "@SignalID", signalID)).GetValueOrDefault();

            return iSignalCount;
        }

        public int GetSignalCountOnSpan(int signalID)
        {
            int iSignalCount = 0;

            // Same pattern as the pole count, using the span procedure; a null result also gives
            // 0.
            iSignalCount = ((int?)Procs.GetScalar(this.ConnectionProvider, true, "SIGNAL_GetSignalCountOnSpan", "@SignalID", signalID)).GetValueOrDefault();

            return iSignalCount;
        }


        /// <summary>
        /// Write the values in the signal object into the database.
        /// </summary>
        /// <param name="signal"></param>
        public void Save(Signal signal)
        {
            // Create or update a signals inventory.
            Procs.ExecuteNonQuery(this.ConnectionProvider,"SIGNAL_UpdateInv",
                "@SignalID", signal.ID,
                "@DateIntoOpr", signal.DateIntoOpr,
                "@DeviceID", signal.DeviceID,
                "@Manufacturer", signal.Manufacturer.ID,
                "@ModelNo", signal.ModelNo,
                "@SideOfStreet", signal.SideOfStreet.ID,
                "@Hierarchy", signal.Hierarchy,
                "@Pole1", signal.Pole1,
                "@Pole2", signal.Pole2,
                "@SignalMeterNo", signal.SignalMeterNo,
                "@TrafCtlOrderNo", signal.TrafCtlOrderNo,
                "@Memo", signal.SignalMemo,
                "@LocationID", signal.LocationID,
                "@Latitude", signal.Latitude,
                "@Longitude", signal.Longitude,
                "@IsGPS", signal.IsGPS,
                "@PtID", signal.PtID,
                "@AgencyID", signal.AgencyID,
                "@LocationInfo", signal.LocationInfo,
                "@IntMtrNo", signal.IntMeterNo,
                "@KWH", signal.BillableKWH,
                "@Rate", signal.BillableRate,
                "@Utility", signal.UtilCo.ID,
                "@BatteryBackup", signal.BatteryBackup,
                "@OffPeakMode", signal.OffPeakMode,
                "@OffPeakStart", signal.OffPeakStart,
                "@OffPeakStop", signal.OffPeakStop,
                "@IntMemo", signal.IntMemo,
                "@MaintainedBy", signal.MaintainedBy);

            // Save Custom Fields
            ((IDatabaseEntity)signal.CustomFields).Save();
        }
    }
}
