/*
 * Groups the driveway data access objects behind IDrivewayOMDataAccessLayer, with all of them
 * sharing the global user connection. The Driveway and DrivewayLocation accessors each build their
 * object on first read and return the same instance afterwards. DrivewayDefault returns its field
 * as it stands.
 */
namespace VELVATEC.Roadsoft.Driveway
{
    using System.Data.SqlClient;

    using DALRINOR.Common.DB.PCL;

    using VELVATEC.Common.DB;
    using VELVATEC.Roadsoft.Core;
    using VELVATEC.Roadsoft.Driveway.OM;

    public class DrivewaySQLServerDataAccessLayer : DALRINOR.Common.DB.PCL.DALBase, VELVATEC.Roadsoft.Driveway.OM.IDrivewayOMDataAccessLayer
    {
        DrivewayDAL _DrivewayDAL;
        DrivewayLocationDAL _DrivewayLocationDAL;
        DrivewayDefaultDAL _DrivewayDefaultDAL; 

        /// <summary>
        /// Internal, so only this assembly constructs it. The connection comes from the global user
        /// info at construction time.
        /// </summary>
        internal DrivewaySQLServerDataAccessLayer()
            : base(CoreUtils.GlobalUserInfo.ConnectionInfo)
            {
            }

        public VELVATEC.Roadsoft.Driveway.OM.IDrivewayDAL Driveway
        {
            // The debugger steps over this getter rather than into it.
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Built on first access with this layer's provider and reused on later calls. No
                // locking guards the check.
                if (_DrivewayDAL == null)
                {
                    _DrivewayDAL = new DrivewayDAL(this.ConnectionProvider);
                }
                return _DrivewayDAL;
            }
        }

        public VELVATEC.Roadsoft.Driveway.OM.IDrivewayLocationDAL DrivewayLocation
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Same lazy creation as Driveway, using the same connection provider.
                if (_DrivewayLocationDAL == null)
                {
                    _DrivewayLocationDAL = new DrivewayLocationDAL(this.ConnectionProvider);
                }
                return _DrivewayLocationDAL;
            }
        }

        public VELVATEC.Roadsoft.Driveway.OM.IDrivewayDefaultDAL DrivewayDefault
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _DrivewayDefaultDAL; }
        }

    }

}
