namespace VELVATEC.Roadsoft.Culvert
{
    using System.Diagnostics;
    using DALRINOR.Common.DB.PCL;
    using VELVATEC.Roadsoft.Culvert.OM.PCL;

    /// <summary>
    /// Microsoft SQL Server specific Data Access Layer for Culvert OM
    /// </summary>
	public class CulvertSQLServerDataAccessLayer : DALBase, ICulvertOMDataAccessLayer
	{
        /// <summary>
        /// Each field stays null until its property is first read, then holds the one accessor that
        /// property returns for the life of this object.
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
        /// Construct a CulvertSQLServerDataAccessLayer
        ///</summary>
        ///<param name="connectionProvider"></param>
        internal CulvertSQLServerDataAccessLayer(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
        }

        /// <summary>
        /// Lazily instantiate and return the appropriate Culvert DAL for this Data Source
        /// </summary>
        public ICulvertDAL Culvert
        {
            // Keeps the debugger from stepping into this getter, so stepping through calling code
            // passes straight over the lazy creation.
            [DebuggerStepThrough]
            get
            {
                // The check and the assignment are not locked, so two threads reading this
                // property at the same moment can each create an accessor; the later assignment
                // wins.
                if (_CulvertDAL == null)
                {
                    // The new accessor shares this object's connection provider, so every accessor
                    // handed out here talks to the same data source.
                    _CulvertDAL = new CulvertDAL(ConnectionProvider);
                }
                // Repeated reads return the same instance, so callers may cache it or fetch it
                // again without creating extra accessors.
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
            // Same lazy pattern as the Culvert property: create on first read, then reuse.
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
            // The survey, erosion and span accessors are separate fields, each created
            // independently on its own first read.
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
            // The Waterway field is declared after WorkOrder but the properties run the other way;
            // the order has no effect on behavior.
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
