/*
 * Groups the traffic signal module's table-level data access objects behind one SQL Server data
 * access layer. The internal constructor passes the global user's connection info to the DALBase
 * base class. Each public property builds its DAL the first time it is read, using the base
 * class's ConnectionProvider, and returns that same instance on later reads. Callers reach every
 * table through this one object, and all of them share one connection provider.
 */
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficSignal.OM;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    public class TrafficSignalSQLServerDataAccessLayer : DALBase, ITrafficSignalOMDataAccessLayer, IDAL
    {
        /// <summary>
        /// Internal, so only code in this assembly can build the layer. The connection info is read
        /// from CoreUtils.GlobalUserInfo at construction, so it must be set before the first
        /// instance is created.
        /// </summary>
        internal TrafficSignalSQLServerDataAccessLayer() : base(CoreUtils.GlobalUserInfo.ConnectionInfo) { }

        #region private member instances of our class DALs
        /// <summary>
        /// These backing fields stay null until the matching property below is first read. That
        /// property checks its field for null and fills it, so every later read returns the cached
        /// object.
        /// </summary>
        private CrewListDAL _CrewListDAL;
        private DeviceCategoryDAL _DeviceCategoryDAL;
        private DirectionFacesDAL _DirectionFacesDAL;
        private InspectionDAL _InspectionDAL;
        private LensDAL _LensDAL;
        private ParticipationDAL _ParticipationDAL;
        private SignalDAL _SignalDAL;
        private SignalDefaultDAL _SignalDefaultDAL;
        private SignalLocationDAL _SignalLocationDAL;
        private WorkOrderDAL _WorkOrderDAL;
        private WorkOrderAssetDAL _WorkOrderAssetDAL;
        #endregion

        #region public interfaces to our class DALs
        /// <summary>
        /// Each DAL is exposed through its interface type, so callers depend on ICrewListDAL and
        /// its siblings rather than on the concrete classes.
        /// </summary>
        public ICrewListDAL CrewList
        {
            get
            {
                if (_CrewListDAL == null)
                {
                    // Gets the same ConnectionProvider the base class holds, so every DAL built
                    // here works against the connection set up in the constructor.
                    _CrewListDAL = new CrewListDAL(this.ConnectionProvider);
                }
                return _CrewListDAL;
            }
        }
        public IDeviceCategoryDAL DeviceCategory
        {
            get
            {
                if (_DeviceCategoryDAL == null)
                {
                    _DeviceCategoryDAL = new DeviceCategoryDAL(this.ConnectionProvider);
                }
                return _DeviceCategoryDAL;
            }
        }
        public IDirectionFacesDAL DirectionFaces
        {
            get
            {
                if (_DirectionFacesDAL == null)
                {
                    _DirectionFacesDAL = new DirectionFacesDAL(this.ConnectionProvider);
                }
                return _DirectionFacesDAL;
            }
        }
        public IInspectionDAL Inspection
        {
            get
            {
                if (_InspectionDAL == null)
                {
                    _InspectionDAL = new InspectionDAL(this.ConnectionProvider);
                }
                return _InspectionDAL;
            }
        }
        public ILensDAL Lens
        {
            get
            {
                if (_LensDAL == null)
                {
                    _LensDAL = new LensDAL(this.ConnectionProvider);
                }
                return _LensDAL;
            }
        }
        public IParticipationDAL Participation
        {
            get
            {
                if (_ParticipationDAL == null)
                {
                    _ParticipationDAL = new ParticipationDAL(this.ConnectionProvider);
                }
                return _ParticipationDAL;
            }
        }
        public ISignalDAL Signal
        {
            get
            {
                if (_SignalDAL == null)
                {
                    _SignalDAL = new SignalDAL(this.ConnectionProvider);
                }
                return _SignalDAL;
            }
        }
        public ISignalDefaultDAL SignalDefault
        {
            get
            {
                if (_SignalDefaultDAL == null)
                {
                    _SignalDefaultDAL = new SignalDefaultDAL(this.ConnectionProvider);
                }
                return _SignalDefaultDAL;
            }
        }
        public ISignalLocationDAL SignalLocation
        {
            get
            {
                if (_SignalLocationDAL == null)
                {
                    _SignalLocationDAL = new SignalLocationDAL(this.ConnectionProvider);
                }
                return _SignalLocationDAL;
            }
        }
        public IWorkOrderDAL WorkOrder
        {
            get
            {
                if (_WorkOrderDAL == null)
                {
                    _WorkOrderDAL = new WorkOrderDAL(this.ConnectionProvider);
                }
                return _WorkOrderDAL;
            }
        }
        public IWorkOrderAssetDAL WorkOrderAsset
        {
            get
            {
                if (_WorkOrderAssetDAL == null)
                {
                    // Last of the eleven lazily created DALs. Adding a new one means declaring a
                    // private field above and writing a property that follows this same null
                    // check, create and return pattern.
                    _WorkOrderAssetDAL = new WorkOrderAssetDAL(this.ConnectionProvider);
                }
                return _WorkOrderAssetDAL;
            }
        }
        #endregion
    }
}
