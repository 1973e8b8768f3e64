/*
 * Stores signal participation records through stored procedures. One method reads a single record
 * by its ID and another lists the records of a location. Save maps a Participation object's fields
 * to named parameters for an update procedure, and Delete removes one record by ID. Each call goes
 * through the connection provider given to the constructor and kept by DALBase.
 */
using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.TrafficSignal.OM;
using System.Data.SqlClient;
using VELVATEC.Common.DB.DALUtils;
using System.Data;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    public class ParticipationDAL : DALBase, IParticipationDAL
    {
        #region  ---- Constructors ----

        /// <summary>
        /// The provider is passed to DALBase, which exposes it as ConnectionProvider for each call
        /// below.
        /// </summary>
        public ParticipationDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }

        #endregion

        public DataTable GetParticipation(int participationID)
        {
            // The ID is sent as the single @ID pair. The true flag sits in the same position that
            // CrewListDAL names AlwaysUseFullDB.
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_Participation_Select", "@ID", participationID);
        }

        public DataTable GetParticipationList(int locationID)
        {
            // Filters by @LocationID rather than by record ID.
            return Procs.GetDataTable(this.ConnectionProvider, true, "SIGNAL_Participation_List", "@LocationID", locationID);
        }

        /// <summary>
        /// Write the values in the signal Particpation object into the database.
        /// </summary>
        /// <param name="participation"></param>
        public void Save(Participation participation)
        {

            // insert the parameters for the stored procedure.
            object[] SignalParams = new object[]
			{
				"@ID", participation.ID,
                                "@ParticipationAgency", participation.ParticipationAgency,
                                "@ParticipationPercent", participation.ParticipationPct,
                                "@ParticipationDate", participation.ParticipationDate,
                                "@MaintBy", participation.MaintBy,
                                "@ParticipationMemo", participation.ParticipationMemo

			};

            // add Signal Participation
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_Participation_Update", SignalParams);

        }

        /// <summary>
        /// Deletes the specified signal Participation record.
        /// </summary>
        /// <param name="id">Participation ID</param>
        public void Delete(int id)
        {
            // delete Signal Participation
            Procs.ExecuteNonQuery(this.ConnectionProvider, "dbo.SIGNAL_Participation_Delete", "@ID", id);
        }

    }
}
