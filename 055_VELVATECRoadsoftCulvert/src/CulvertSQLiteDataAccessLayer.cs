namespace VELVATEC.Roadsoft.Culvert
{
    using System.Diagnostics;
    using DALRINOR.Common.DB.PCL;
    using VELVATEC.Roadsoft.Culvert.OM.PCL;

    /// <summary>
    /// SQLite database specific Data Access Layer class
    /// </summary>
    public class CulvertSQLiteDataAccessLayer : DALBase, ICulvertOMDataAccessLayer
    {
        /// <summary>
        /// These fields follow the same lazy, per-instance pattern as the SQL Server layer, and
        /// they use the same accessor classes.
        /// </summary>
        private CulvertDAL _CulvertDAL;
        private CulvertDefaultDAL _CulvertDefaultDAL;
        private CulvertLocationDAL _CulvertLocationDAL;
        private InspectionDAL _InspectionDAL;
        private MaintenanceDAL _MaintenanceDAL;
        private RatingDAL _RatingDAL;
        private StreamCrossingSurveyDAL _StreamCrossingSurveyDAL;
        private StreamCrossingErosionDAL _StreamCrossingErosionDAL;
        private StreamCrossingSpanDAL _StreamCrossingSpanDAL;
        private WorkOrderDAL _WorkOrderDAL;
        private WaterwayDAL _WaterwayDAL;

        ///<summary>
        /// Construct a CulvertSQLiteDataAccessLayer
        ///</summary>
        ///<param name="connectionProvider"></param>
        internal CulvertSQLiteDataAccessLayer(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate Culvert DAL for this Data Source
        /// </summary>
        public ICulvertDAL Culvert
        {
            // Keeps the debugger from stepping into this getter.
            [DebuggerStepThrough]
            get
            {
                // The check and create are not locked, so two threads reading at once can each
                // construct an accessor; the later assignment wins.
                if (_CulvertDAL == null)
                {
                    // This builds the same CulvertDAL type the SQL Server layer uses, so the
                    // stored procedure names it calls are sent through this layer's connection
                    // provider too.
                    _CulvertDAL = new CulvertDAL(ConnectionProvider);
                }
                // Later reads return this same instance, so callers may cache it or read the
                // property again.
                return _CulvertDAL;
            }
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate CulvertDefault DAL for this Data Source
        /// </summary>
        public ICulvertDefaultDAL CulvertDefault
        {
            [DebuggerStepThrough]
            get
            {
                if (_CulvertDefaultDAL == null)
                {
                    _CulvertDefaultDAL = new CulvertDefaultDAL(ConnectionProvider);
                }
                return _CulvertDefaultDAL;
            }
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate CulvertLocation DAL for this Data Source
        /// </summary>
        public ICulvertLocationDAL CulvertLocation
        {
            [DebuggerStepThrough]
            get
            {
                if (_CulvertLocationDAL == null)
                {
                    _CulvertLocationDAL = new CulvertLocationDAL(ConnectionProvider);
                }
                return _CulvertLocationDAL;
            }
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate Inspection DAL for this Data Source
        /// </summary>
        public IInspectionDAL Inspection
        {
            // Same lazy pattern: create on first read, then reuse the instance.
            [DebuggerStepThrough]
            get
            {
                if (_InspectionDAL == null)
                {
                    _InspectionDAL = new InspectionDAL(ConnectionProvider);
                }
                return _InspectionDAL;
            }
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate Maintenance DAL for this Data Source
        /// </summary>
        public IMaintenanceDAL Maintenance
        {
            [DebuggerStepThrough]
            get
            {
                if (_MaintenanceDAL == null)
                {
                    _MaintenanceDAL = new MaintenanceDAL(ConnectionProvider);
                }
                return _MaintenanceDAL;
            }
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate Rating DAL for this Data Source
        /// </summary>
        public IRatingDAL Rating
        {
            [DebuggerStepThrough]
            get
            {
                if (_RatingDAL == null)
                {
                    _RatingDAL = new RatingDAL(ConnectionProvider);
                }
                return _RatingDAL;
            }
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate StreamCrossingSurvey DAL for this Data Source
        /// </summary>
        public IStreamCrossingSurveyDAL StreamCrossingSurvey
        {
            // The survey, erosion and span accessors are created independently, each on its own
            // first read.
            [DebuggerStepThrough]
            get
            {
                if (_StreamCrossingSurveyDAL == null)
                {
                    _StreamCrossingSurveyDAL = new StreamCrossingSurveyDAL(ConnectionProvider);
                }
                return _StreamCrossingSurveyDAL;
            }
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate StreamCrossingErosion DAL for this Data Source
        /// </summary>
        public IStreamCrossingErosionDAL StreamCrossingErosion
        {
            [DebuggerStepThrough]
            get
            {
                if (_StreamCrossingErosionDAL == null)
                {
                    _StreamCrossingErosionDAL = new StreamCrossingErosionDAL(ConnectionProvider);
                }
                return _StreamCrossingErosionDAL;
            }
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate StreamCrossingSpan DAL for this Data Source
        /// </summary>
        public IStreamCrossingSpanDAL StreamCrossingSpan
        {
            [DebuggerStepThrough]
            get
            {
                if (_StreamCrossingSpanDAL == null)
                {
                    _StreamCrossingSpanDAL = new StreamCrossingSpanDAL(ConnectionProvider);
                }
                return _StreamCrossingSpanDAL;
            }
        }

        ///<summary>
        /// Lazily instantiate and return the appropriate Waterway DAL for this Data Source
        ///</summary>
        public IWaterwayDAL Waterway
        {
            // Field order differs from property order; this has no effect on behavior.
            [DebuggerStepThrough]
            get
            {
                if (_WaterwayDAL == null)
                {
                    _WaterwayDAL = new WaterwayDAL(ConnectionProvider);
                }
                return _WaterwayDAL;
            }
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate WorkOrder DAL for this Data Source
        /// </summary>
        public IWorkOrderDAL WorkOrder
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
    }
}
