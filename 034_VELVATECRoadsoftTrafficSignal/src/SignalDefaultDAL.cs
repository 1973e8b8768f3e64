using System;
using System.Data;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL;
using System.Collections.Generic;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// Traffic Signal defaults data access layer.
    /// </summary>
    public class SignalDefaultDAL : DALBase, ISignalDefaultDAL
    {
        #region  ---- Constructors ----

        /// <summary>
        /// The connection provider is held by the base class and used for every call in this class.
        /// </summary>
        public SignalDefaultDAL(IDBConnectionProvider connectionProvider)
             : base(connectionProvider)
        {
        }


        #endregion

        /// <summary>
        /// Defaults are keyed by device ID alone, so each device has at most one defaults row to
        /// select.
        /// </summary>
        public DataTable GetSignalDefault(Int16 deviceID)
        {
            return Procs.GetDataTable(this.ConnectionProvider, true, 
                            "SIGNAL_Defaults_Select", "@Device", deviceID);
        }

        /// <summary>
        /// Deletes the SIGNAL_Defaults record for the specified device.
        /// </summary>
        /// <param name="deviceID">Device ID</param>
        public void Delete(Int16 deviceID)
        {
            // Removes the defaults row for this device, keyed by the same @Device value used by
            // every method in this class.
            Procs.ExecuteNonQuery(this.ConnectionProvider,"SIGNAL_Defaults_Delete", "@Device", deviceID);
        }

        /// <summary>
        /// Write the values in the signal Default object into the database.
        /// </summary>
        /// <param name="signalDefault"></param>
        public void Save(SignalDefault signalDefault)
        {

            // insert the parameters for the stored procedure.
            object[] defaultParams = new object[]
			{
				"@Device", signalDefault.DeviceID,
				"@UseAsNewSignal", signalDefault.UseAsNewSignal, 
				"@UseDefaults", signalDefault.UseDefaults, 

				"@DateIntoOpr", signalDefault.DateIntoOpr,
				"@SignalMeterNo", signalDefault.SignalMeterNo,
				"@Mfr", signalDefault.Manufacturer.ID,
				"@ModelNo", signalDefault.ModelNo,
				"@TrafCtlOrderNo", signalDefault.TrafCtlOrderNo,

				"@DirFacesList", signalDefault.DirFacesCsvList,

				"@LensDate", signalDefault.LensDate,
				"@LensList", signalDefault.LensCsvList
			};

            // update defaults
            Procs.ExecuteNonQuery(this.ConnectionProvider,true,"SIGNAL_Defaults_Insert", defaultParams);
        }

        /// <summary>
        /// Update the Direction Faces Defaults List.
        /// </summary>
        /// <param name="signalDefault"></param>
        public void UpdateDirFaces(SignalDefault signalDefault)
        {

            // insert the parameters for the stored procedure.
            object[] defaultParams = new object[]
			{
				"@Device", signalDefault.DeviceID,
				"@DirFacesList", signalDefault.DirFacesCsvList
			};

            // update defaults
            Procs.ExecuteNonQuery(this.ConnectionProvider, "SIGNAL_Defaults_UpdateDirFaces", defaultParams);
        }

        /// <summary>
        /// Update the Lens Defaults List.
        /// </summary>
        /// <param name="signalDefault"></param>
        public void UpdateLens(SignalDefault signalDefault)
        {

            // insert the parameters for the stored procedure.
            object[] defaultParams = new object[]
			{
				"@Device", signalDefault.DeviceID,
				"@LensDate", signalDefault.LensDate,
				"@LensList", signalDefault.LensCsvList
			};

            // update defaults
            Procs.ExecuteNonQuery(this.ConnectionProvider, "SIGNAL_Defaults_UpdateLens", defaultParams);
        }

    }
}
