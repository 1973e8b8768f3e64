using System.Linq;

using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.TrafficSignal.OM;
using System.Data.SqlClient;
using VELVATEC.Common.DB.DALUtils;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// Reads and writes the lens rows attached to a signal, one at a time or all at once.
    /// </summary>
    public class LensDAL : DALBase, ILensDAL
    {
        #region  ---- Constructors ----

        /// <summary>
        /// The connection provider is held by the base class and used for every call in this class.
        /// </summary>
        public LensDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        /// <summary>
        /// Gets the signal Lens from the database for the specified lens id.
        /// </summary>
        /// <param name="lensID"></param>
        /// <returns></returns>
        public DataTable GetLens(int lensID, int signalID)
        {
            // The signal ID goes with the lens ID, so a lens is only found under the signal that
            // owns it.
            return Procs.GetDataTable(this.ConnectionProvider,true,
                "SIGNAL_Lens_Select", "@ID", lensID, "@SignalID", signalID);
        }

        /// <summary>
        /// Gets all of the Lens rows for a Signal record.
        /// </summary>
        /// <param name="signalID"></param>
        /// <returns></returns>
        public DataTable GetLensList(int signalID)
        {
            // Returns every lens row for one signal; the DeleteBySignal method below clears the
            // same set.
            return Procs.GetDataTable(this.ConnectionProvider, true, 
                "SIGNAL_Lens_List", "@SignalID", signalID );
        }

        /// <summary>
        /// Write the values in the signal Lens object into the database.
        /// </summary>
        /// <param name="lens"></param>
        public void Save(Lens lens)
        {
            // insert the parameters for the stored procedure.
            object[] SignalParams = new object[]
			{
				"@ID", lens.ID,
                "@LightStyle", lens.LightStyle.ID,
                "@EffectiveDate", lens.EffectiveDate
            };

            // add Signal Lens
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_Lens_Update", SignalParams);

        }

        /// <summary>
        /// Deletes the specified signal lens record.
        /// </summary>
        /// <param name="id">Lens ID</param>
        public void Delete(int id)
        {
            // delete Signal Lens 
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_Lens_Delete", "@ID", id);
        }

        /// <summary>
        /// Deletes all signal lens records for the specified signal.
        /// </summary>
        /// <param name="signalid">Signal ID</param>
        public void DeleteBySignal(int signalid)
        {
            // delete Signal Lens 
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_Lens_DeleteBySignal", "@SignalID", signalid);
        }
    }
}
