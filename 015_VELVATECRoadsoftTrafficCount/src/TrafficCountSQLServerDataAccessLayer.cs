/*
 * Serves as the entry point that hands out the traffic count data access objects. Each property
 * builds its DAL on first read, passing this object's ConnectionProvider, and returns the same
 * instance on later reads. All the DALs therefore share the provider that the base class set up
 * from CoreUtils.GlobalUserInfo.ConnectionInfo when this object was constructed.
 */
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.TrafficCount.OM;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// Data Access Layer entry point.
    /// </summary>
    public class TrafficCountSQLServerDataAccessLayer : DALBase, ITrafficCountOMDataAccessLayer
    {

        #region private member variables

        /// <summary>
        /// These cached instances stay null until their matching property is first read, and then
        /// keep the instance for the life of this object.
        /// </summary>
        private StationDAL _StationDAL;
        private StationDetailCountDAL _StationDetailCountDAL;
        private StationAADTDAL _StationAADT;
        private StationADTDAL _StationADTDAL;
        private StationAWDTDAL _StationAWDTDAL;
        private StationSummaryCountDAL _StationSummaryCountDAL;

        #endregion

        #region Ctor

        /// <summary>
        /// Internal, so only code in this assembly can create the layer. The global connection info
        /// is read once, at construction, so later changes to it do not reach an existing instance.
        /// </summary>
        internal TrafficCountSQLServerDataAccessLayer()
            : base(CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }

        #endregion ctor

        #region ITrafficCountOMDataAccessLayer Members

        public IStationDAL Station
        {
            get
            {
                // The first read creates the DAL and every later read returns that cached one; the
                // other properties below follow the same pattern.
                if (_StationDAL == null)
                    _StationDAL = new StationDAL(this.ConnectionProvider);

                return _StationDAL;
            }
        }

        /// <summary>
        /// The property is named StationAADTDAL while its backing field is _StationAADT, so the two
        /// names must be matched when either is changed.
        /// </summary>
        public IStationAADTDAL StationAADTDAL
        {
            get
            {
                if (_StationAADT == null)
                    _StationAADT = new StationAADTDAL(this.ConnectionProvider);

                return _StationAADT;
            }
        }

        public IStationADTDAL StationADTDAL
        {
            get
            {
                if (_StationADTDAL == null)
                    _StationADTDAL = new StationADTDAL(this.ConnectionProvider);

                return _StationADTDAL;
            }
        }

        public IStationAWDTDAL StationAWDTDAL
        {
            get
            {
                if (_StationAWDTDAL == null)
                    _StationAWDTDAL = new StationAWDTDAL(this.ConnectionProvider);

                return _StationAWDTDAL;
            }
        }

        public IStationDetailCountDAL StationDetailCountDAL
        {
            get
            {
                if (_StationDetailCountDAL == null)
                    _StationDetailCountDAL = new StationDetailCountDAL(this.ConnectionProvider);

                return _StationDetailCountDAL;
            }
        }

        public IStationSummaryCountDAL StationSummaryCountDAL
        {
            get
            {
                if (_StationSummaryCountDAL == null)
                    _StationSummaryCountDAL = new StationSummaryCountDAL(this.ConnectionProvider);

                return _StationSummaryCountDAL;
            }
        }

        public IVehicleClassDAL VehicleClassDAL
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }


        public bool IsMobile
        {
            // Always reports false for this layer.
            get { return false; }
        }

        #endregion ITrafficCountOMDataAccessLayer Members
    }
}
