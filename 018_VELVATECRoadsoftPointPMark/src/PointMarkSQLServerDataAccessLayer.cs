/*
 * SQL Server implementation of IPointMarkOMDataAccessLayer that groups the point-marking,
 * location, maintenance and work-order DALs. The connection provider comes from
 * CoreUtils.GlobalUserInfo.ConnectionInfo at construction. Each sub-DAL is created on first access
 * with that provider and the same instance is returned afterwards.
 */
using System.Diagnostics;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.PointPMark.OM;

namespace VELVATEC.Roadsoft.PointPMark
{
    public class PointMarkSQLServerDataAccessLayer : DALBase, IPointMarkOMDataAccessLayer
    {
        private PointMarkDAL _PointMark;
        private PointMarkLocationDAL _PointMarkLocation;
        private MaintenanceDAL _Maintenance;

        /// <summary>
        /// Reads the global connection info once, when the object is built; later changes to it are
        /// not seen by this instance.
        /// </summary>
        public PointMarkSQLServerDataAccessLayer() : base(CoreUtils.GlobalUserInfo.ConnectionInfo)
        {

        }

        #region IPointMarkOMDataAccessLayer Members

        public IPointMarkDAL PointMark
        {
            get
            {
                return _PointMark ?? (_PointMark = new PointMarkDAL(ConnectionProvider));
            }
        }

        public IPointMarkLocationDAL PointMarkLocation
        {
            get
            {
                return _PointMarkLocation ?? (_PointMarkLocation = new PointMarkLocationDAL(ConnectionProvider));
            }
        }

        public IMaintenanceDAL Maintenance
        {
            get
            {
                return _Maintenance ?? (_Maintenance = new MaintenanceDAL(ConnectionProvider));
            }
        }

        public bool IsMobile
        {
            get
            {
                // Always false for this implementation.
                return false;
            }
        }

        /// <summary>
        /// Created on first use, like the other sub-DALs.
        /// </summary>
        private WorkOrderDAL _WorkOrderDAL;
        public VELVATEC.Roadsoft.PointPMark.OM.IWorkOrderDAL WorkOrder
        {
            [DebuggerStepThrough]
            get
            {
                if (_WorkOrderDAL == null)
                {
                    _WorkOrderDAL = new WorkOrderDAL(ConnectionProvider);
                }
                return _WorkOrderDAL;
            }
        }

        #endregion
    }
}
