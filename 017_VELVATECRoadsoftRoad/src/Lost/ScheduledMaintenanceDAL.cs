using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Stores a segment's scheduled maintenance. Its procedures stand in no file (lost): both members raise.
    /// </summary>
    public class ScheduledMaintenanceDAL : DALBase, IScheduledMaintenanceDAL
    {
        public ScheduledMaintenanceDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider) { }

        public void Save(ScheduledMaintenance maintenance)
        {
            throw new NotSupportedException("ScheduledMaintenanceDAL.Save is lost: its stored procedure stands in no file.");
        }

        public void Delete(ScheduledMaintenance maintenance)
        {
            throw new NotSupportedException("ScheduledMaintenanceDAL.Delete is lost: its stored procedure stands in no file.");
        }
    }
}
