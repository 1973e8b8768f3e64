using System.Linq;

using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.TrafficSignal.OM;
using System.Data.SqlClient;
using VELVATEC.Common.DB.DALUtils;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// Reads and writes the direction face rows that belong to a signal.
    /// </summary>
    public class DirectionFacesDAL : DALBase, IDirectionFacesDAL
    {

        #region  ---- Constructors ----

        /// <summary>
        /// The connection provider is kept by the base class and shared by every call here.
        /// </summary>
        public DirectionFacesDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        /// <summary>
        /// Gets the signal Faces from the database for the specified faces id.
        /// </summary>
        /// <param name="facesID"></param>
        /// <returns></returns>
        public DataTable GetDirectionFaces(int facesID, int signalID)
        {
            // Both the faces ID and the signal ID are passed, so the lookup is limited to faces
            // owned by that signal.
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_DirectionFaces_Select", "@ID", facesID, "@SignalID", signalID);
        }

        /// <summary>
        /// Gets all of the Faces rows for a Signal record.
        /// </summary>
        /// <param name="signalID"></param>
        /// <returns></returns>
        public DataTable GetDirectionFacesList(int signalID)
        {
            // Returns every faces row for one signal; when the signal has none, the table is empty
            // rather than null.
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_DirectionFaces_List", "@SignalID", signalID);
        }

        /// <summary>
        /// Write the values in the signal Faces object into the database.
        /// </summary>
        /// <param name="faces"></param>
        public void Save(DirectionFaces faces)
        {
            // insert the parameters for the stored procedure.
            object[] SignalParams = new object[]
			{
				"@ID", faces.ID,
				"@DirFaces", faces.DirFaces.ID
			};

            // add Signal Faces
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_DirectionFaces_Update", SignalParams);

        }

        /// <summary>
        /// Deletes the specified signal faces record.
        /// </summary>
        /// <param name="id">Signal ID</param>
        public void Delete(int id)
        {
            // delete Signal Faces 
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_DirectionFaces_Delete", "@SignalID", id);
        }

    }
}
