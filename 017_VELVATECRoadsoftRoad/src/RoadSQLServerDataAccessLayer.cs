using System.Data.SqlClient;
using VELVATEC.Roadsoft.Road.OM;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Road
{
	/// <summary>
	/// Data access layer for the road module against SQL Server. Each table-specific DAL is created
	/// on first use from the shared ConnectionProvider and then reused for the life of this
	/// instance.
	/// </summary>
	public class RoadSQLServerDataAccessLayer : DALBase, IRoadOMDataAccessLayer
	{
		#region class memebers

		private ADTDAL _ADTDAL;
		private AliasDAL _AliasDAL;
		private CurveDAL _CurveDAL;
		private CurveDetailDAL _CurveDetailDAL;
		private HistoryDAL _HistoryDAL;
		private LDCRatingDAL _LDCRatingDAL;
		private ProjectDAL _ProjectDAL;
		private IBRDAL _IBRDAL;
		private IBRPresetDAL _IBRPresetDAL;
		private OtherRatingDAL _OtherRatingDAL;
		private RoutineMaintenanceDAL _RoutineMaintenanceDAL;
		private ScheduledMaintenanceDAL _ScheduledMaintenanceDAL;
		private SegmentDAL _SegmentDAL;
		private SurfaceSubtypeDAL _SurfaceSubtypeDAL;
		private URCISampleDAL _URCISampleDAL;
		private URCISampleDataDAL _URCISampleDataDAL;
		private TreatmentDAL _TreatmentDAL;
		private VELVATEC.Roadsoft.Road.OM.Strategy.IStrategyDALs _StrategyDALs;
		private bool _UseWidthSetting = false;
		#endregion

		#region constructors
		/// <summary>
		/// The connection comes from the global user info at construction time. Changing that
		/// connection later does not affect an instance that already exists.
		/// </summary>
		internal RoadSQLServerDataAccessLayer(bool useWidthSetting = false)
			: base(CoreUtils.GlobalUserInfo.ConnectionInfo)
		{
			_UseWidthSetting = useWidthSetting;
		}

		#endregion

		#region IRoadOMDataAccessLayer Members

        /// <summary>
        /// ADT related data access layer methods
        /// </summary>
		public IADTDAL ADT
        {
			// The lazy creation is not locked. Two threads reading at the same moment could each
			// build their own ADTDAL, and the field keeps whichever one is written last. The other
			// DAL properties below behave the same way.
			get
            {
				if (_ADTDAL == null)
                {
					_ADTDAL = new ADTDAL(ConnectionProvider);
				}
				return _ADTDAL;
			}
		}

        /// <summary>
        /// Alias related data access layer methods
        /// </summary>
		public IAliasDAL Alias
        {
			get
            {
				if (_AliasDAL == null)
                {
					_AliasDAL = new AliasDAL(ConnectionProvider);
				}
				return _AliasDAL;
			}
		}

        /// <summary>
        /// Curve related data access layer methods
        /// </summary>
		public ICurveDAL Curve
        {
			get
            {
				if (_CurveDAL == null)
                {
					_CurveDAL = new CurveDAL(ConnectionProvider);
				}
				return _CurveDAL;
			}
		}

        /// <summary>
        /// Curve detail related data access layer methods
        /// </summary>
		public ICurveDetailDAL CurveDetail
        {
			get
            {
				if (_CurveDetailDAL == null)
                {
					_CurveDetailDAL = new CurveDetailDAL(ConnectionProvider);
				}
				return _CurveDetailDAL;
			}
		}

        /// <summary>
        /// History related data access layer methods
        /// </summary>
		public IHistoryDAL History
        {
			get
            {
				if (_HistoryDAL == null)
                {
					_HistoryDAL = new HistoryDAL(ConnectionProvider);
				}
				return _HistoryDAL;
			}
		}

        /// <summary>
        /// This is read from the framework version info on every access and is not cached.
        /// </summary>
        public bool IsFrameworkRenteno
        {
            get
            {
                return CoreDBUtils.CurrentFWVersionInfo.IsRenteno;
            }
        }

		/// <summary>
		/// This layer always reports itself as not mobile.
		/// </summary>
		public bool IsMobile { get { return false; } }

        /// <summary>
        /// LDC rating related data access layer methods
        /// </summary>
		public ILDCRatingDAL LDCRating
        {
			get
            {
				if (_LDCRatingDAL == null)
                {
					_LDCRatingDAL = new LDCRatingDAL(ConnectionProvider);
				}
				return _LDCRatingDAL;
			}
		}

        /// <summary>
        /// Project related data access layer methods
        /// </summary>
		public IProjectDAL Project
        {
			get
            {
				if (_ProjectDAL == null)
                {
					_ProjectDAL = new ProjectDAL(ConnectionProvider);
				}
				return _ProjectDAL;
			}
		}

        /// <summary>
        /// IBR related data access layer methods
        /// </summary>
		public IIBRDAL IBR
        {
			get
            {
				if (_IBRDAL == null)
                {
					_IBRDAL = new IBRDAL(ConnectionProvider);
				}
				return _IBRDAL;
			}
		}

        /// <summary>
        /// IBR preset related data access layer methods
        /// </summary>
		public IIBRPresetDAL IBRPreset
        {
			get
            {
				if (_IBRPresetDAL == null)
                {
					_IBRPresetDAL = new IBRPresetDAL(ConnectionProvider);
				}
				return _IBRPresetDAL;
			}
		}

        /// <summary>
        /// Other rating related data access layer methods
        /// </summary>
		public IOtherRatingDAL OtherRating
        {
			get
            {
				if (_OtherRatingDAL == null)
                {
					_OtherRatingDAL = new OtherRatingDAL(ConnectionProvider);
				}
				return _OtherRatingDAL;
			}
		}

        /// <summary>
        /// Routine maintenance related data access layer methods
        /// </summary>
		public IRoutineMaintenanceDAL RoutineMaintenance
        {
			get
            {
				if (_RoutineMaintenanceDAL == null)
                {
					_RoutineMaintenanceDAL = new RoutineMaintenanceDAL(ConnectionProvider);
				}
				return _RoutineMaintenanceDAL;
			}
		}

        /// <summary>
        /// Scheduled maintenance related data access layer methods
        /// </summary>
		public IScheduledMaintenanceDAL ScheduledMaintenance
        {
			get
            {
				if (_ScheduledMaintenanceDAL == null)
                {
					_ScheduledMaintenanceDAL = new ScheduledMaintenanceDAL(ConnectionProvider);
				}
				return _ScheduledMaintenanceDAL;
			}
		}

        /// <summary>
        /// Segment related data access layer methods
        /// </summary>
		public ISegmentDAL Segment
        {
			get
            {
				if (_SegmentDAL == null)
                {
					_SegmentDAL = new SegmentDAL(ConnectionProvider);
				}
				return _SegmentDAL;
			}
		}

        /// <summary>
        /// Surface subtype related data access layer methods
        /// </summary>
		public ISurfaceSubtypeDAL SurfaceSubtype
        {
			get
            {
				if (_SurfaceSubtypeDAL == null)
                {
					_SurfaceSubtypeDAL = new SurfaceSubtypeDAL(ConnectionProvider);
				}
				return _SurfaceSubtypeDAL;
			}
		}

        /// <summary>
        /// Treatment related data access layer methods
        /// </summary>
		public ITreatmentDAL Treatment
        {
			get
            {
				if (_TreatmentDAL == null)
                {
					_TreatmentDAL = new TreatmentDAL(ConnectionProvider);
				}
				return _TreatmentDAL;
			}
		}
        
        /// <summary>
        /// URCI sample related data access layer methods
        /// </summary>
		public IURCISampleDAL URCISample
        {
			get
            {
				if (_URCISampleDAL == null)
                {
					_URCISampleDAL = new URCISampleDAL(ConnectionProvider);
				}
				return _URCISampleDAL;
			}
		}

        /// <summary>
        /// URCI sample data related data access layer methods
        /// </summary>
		public IURCISampleDataDAL URCISampleData
        {
			get
            {
				if (_URCISampleDataDAL == null)
                {
					_URCISampleDataDAL = new URCISampleDataDAL(ConnectionProvider);
				}
				return _URCISampleDataDAL;
			}
		}

		/// <summary>
		/// This is fixed by the constructor argument and defaults to false.
		/// </summary>
		public bool UseWidthSetting
        {
			get {
				return _UseWidthSetting;
			}
		}
        
		/// <summary>
		/// The strategy DALs are created lazily as one grouped object, not as separate fields.
		/// </summary>
		public VELVATEC.Roadsoft.Road.OM.Strategy.IStrategyDALs Strategy
        {
			get
            {
				if (_StrategyDALs == null)
                {
					_StrategyDALs = new VELVATEC.Roadsoft.Road.Strategies.StrategyDALs(ConnectionProvider);
				}
				return _StrategyDALs;
			}
		}

		#endregion
	}
}
