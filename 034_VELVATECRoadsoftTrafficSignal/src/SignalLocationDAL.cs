using System.Data;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// Traffic Signal Location data access layer for getting signal locations and their network rows.
    /// </summary>
    public class SignalLocationDAL: DALBase , ISignalLocationDAL 
    {
        #region  ---- Constructors ----

        /// <summary>
        /// The connection provider is held by the base class and used for every call in this class.
        /// </summary>
        public SignalLocationDAL(IDBConnectionProvider connectionProvider)
             : base(connectionProvider)
        {
        }


        #endregion

        public DataTable GetSignalLocationsOnPR(int prno)
        {
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_GetSignalLocationsOnPR", "@PRNo", prno);
        }

        /// <summary>
        /// Returns one signal location row by its ID.
        /// </summary>
        public DataTable GetSignalLocation(int locationID)
        {
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_GetSignalLocation", "@LocationID", locationID);
        }

        /// <summary>
        /// Get all Network rows related to a SignalLocation
        /// </summary>
        /// <param name="LocationID">SignalLocation</param>
        /// <returns>DataTable of Network rows</returns>
        public DataTable GetNetwork(int LocationID)
        {
            // Returns the network links stored for one location.
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_NetworkGetByLoc", "@LocationID",LocationID);
        }

        /// <summary>
        /// Delete all Network rows for this CommCabinet (PRNo, MP)
        /// </summary>
        /// <param name="CommCabPRNo">CommCabPRNo</param>
        /// <param name="CommCabMP">CabMP</param>
        public void DeleteNetwork(int CommCabPRNo, decimal CommCabMP)
        {
            // Deletes by cabinet PR number and MP, not by location, so this clears every network
            // row for that cabinet across all locations.
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_NetworkDeleteAll",
               "@CommCabPR", CommCabPRNo,
               "@CommCabMP", CommCabMP);
           
        }

        /// <summary>
        /// Add Network row to DB
        /// </summary>
        /// <param name="LocationID">SignalLocation ID</param>
        /// <param name="PRNo">PRNo</param>
        /// <param name="MP">MP</param>
        /// <param name="dir">dir</param>
        public void UpdateNetwork(int LocationID,int PRNo, decimal MP,byte dir)
        {
            // Adds one network link for a location, identified by PR number, MP and direction.
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_NetworkUpdate",
               "@LocationID", LocationID,
               "@PRNo", PRNo,
               "@MP", MP,
               "@Dir", dir);
        }

    }
}
