using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Stores a segment's scheduled maintenance as the history and IBR DALs store theirs: one procedure creates
    /// and updates (selected by the ID it is given) and returns the item's ID, another deletes by ID. The
    /// parameters are the columns of the segment's "ScheduledMaintenance" rows.
    /// </summary>
    public class ScheduledMaintenanceDAL : DALBase, IScheduledMaintenanceDAL
    {
        // names chosen: as dbo.ROAD_HistoryCreateUpdate and dbo.ROAD_HistoryDelete
        private const string SAVE_PROCEDURE = "dbo.ROAD_ScheduledMaintenanceCreateUpdate";
        private const string DELETE_PROCEDURE = "dbo.ROAD_ScheduledMaintenanceDelete";

        public ScheduledMaintenanceDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        /// <summary>Saves the item; a new one takes the ID the procedure returns.</summary>
        public void Save(ScheduledMaintenance maintenance)
        {
            maintenance.ID = Convert.ToInt32(DALUtils.Procs.GetScalar(ConnectionProvider, SAVE_PROCEDURE,
                "@ID", maintenance.ID, "@SegmentID", maintenance.SegmentID,
                "@ScheduledDate", maintenance.ScheduledDate,
                "@SurfaceSubType", (maintenance.SurfaceSubType ?? SurfaceSubtype.UndefinedValue).ID,
                "@TreatmentCode", maintenance.Treatment?.ID ?? 0,
                "@ProjectID", maintenance.ProjectID));
        }

        public void Delete(ScheduledMaintenance maintenance)
        {
            DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, DELETE_PROCEDURE, "@ID", maintenance.ID);
        }
    }
}
