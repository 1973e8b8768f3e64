/*
 * Gathers the guardrail data-access objects behind one IGuardrailOMDataAccessLayer entry point.
 * Each DAL property builds its object on first read, caches it in a private field and returns that
 * same instance afterwards. Every DAL shares this object's ConnectionProvider, which comes from
 * the global user connection info handed to the base class at construction. IsMobile is fixed at
 * false.
 */
using System.Diagnostics;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Guardrail
{
    using VELVATEC.Roadsoft.Guardrail.OM;

    public class GuardrailSQLServerDataAccessLayer : DALBase, IGuardrailOMDataAccessLayer
    {
        /// <summary>
        /// Each field stays null until its property is first read, and only that property assigns
        /// it. So at most one instance of each DAL exists per aggregator.
        /// </summary>
        private BeamDAL _BeamDAL;
        private PostDAL _PostDAL;
        private BlockDAL _BlockDAL;
        private CrewListDAL _CrewListDAL;
        private GenericFieldsDAL _GenericFieldsDAL;
        private GuardrailDAL _GuardrailDAL;
        private GuardrailLocationDAL _GuardrailLocationDAL;
        private InspectionDAL _InspectionDAL;
        private MaintenanceDAL _MaintenanceDAL;
        private MaterialDAL _MaterialDAL;
        private WorkOrderDAL _WorkOrderDAL;
        
        /// <summary>
        /// Internal, so only code in this assembly can create it. The connection info is read from
        /// CoreUtils.GlobalUserInfo at the moment of construction and passed to the base class.
        /// </summary>
        internal GuardrailSQLServerDataAccessLayer() : base(CoreUtils.GlobalUserInfo.ConnectionInfo) { }

        #region Properties

        /// <summary>
        /// On the first read _BeamDAL is null and a BeamDAL is built; later reads skip the branch
        /// and return the cached one. Every DAL property below follows the same steps.
        /// DebuggerStepThrough makes the debugger step over this getter.
        /// </summary>
        public IBeamDAL Beam
        {
            [DebuggerStepThrough]
            get
            {
                if (_BeamDAL == null)
                {
                    _BeamDAL = new BeamDAL(ConnectionProvider);
                }

                return _BeamDAL;
            }
        }

        public IPostDAL Post
        {
            [DebuggerStepThrough]
            get
            {
                if (_PostDAL == null)
                {
                    _PostDAL = new PostDAL(ConnectionProvider);
                }

                return _PostDAL;
            }
        }

        public IBlockDAL Block
        {
            [DebuggerStepThrough]
            get
            {
                if (_BlockDAL == null)
                {
                    _BlockDAL = new BlockDAL(ConnectionProvider);
                }
                return _BlockDAL;
            }
        }

        public ICrewListDAL CrewList
        {
            [DebuggerStepThrough]
            get
            {
                if (_CrewListDAL == null)
                {
                    _CrewListDAL = new CrewListDAL(ConnectionProvider);
                }

                return _CrewListDAL;
            }
        }

        public IGenericFieldsDAL GenericFields
        {
            [DebuggerStepThrough]
            get
            {
                if (_GenericFieldsDAL == null)
                {
                    _GenericFieldsDAL = new GenericFieldsDAL(ConnectionProvider);
                }

                return _GenericFieldsDAL;
            }
        }

        public IGuardrailDAL Guardrail
        {
            [DebuggerStepThrough]
            get
            {
                if (_GuardrailDAL == null)
                {
                    _GuardrailDAL = new GuardrailDAL(ConnectionProvider);
                }

                return _GuardrailDAL;
            }
        }

        public IGuardrailLocationDAL GuardrailLocation
        {
            [DebuggerStepThrough]
            get
            {
                if (_GuardrailLocationDAL == null)
                {
                    _GuardrailLocationDAL = new GuardrailLocationDAL(ConnectionProvider);
                }

                return _GuardrailLocationDAL;
            }
        }

        public IInspectionDAL Inspection
        {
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
        /// A constant with no backing field and no DebuggerStepThrough; it is the only property
        /// here that creates no DAL.
        /// </summary>
        public bool IsMobile
        {
            get
            {
                return false;
            }
        }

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

        public IMaterialDAL Material
        {
            [DebuggerStepThrough]
            get
            {
                if (_MaterialDAL == null)
                {
                    _MaterialDAL = new MaterialDAL(ConnectionProvider);
                }

                return _MaterialDAL;
            }
        }

        /// <summary>
        /// WorkOrderDAL is internal, so callers outside this assembly reach it only through the
        /// IWorkOrderDAL returned here.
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

        #endregion

    }
}
