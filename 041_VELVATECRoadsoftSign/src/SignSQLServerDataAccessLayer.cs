/*
 * Gives callers one object through which each sign-module data access object is reached, each
 * exposed through its interface type. Every property works the same way: on its first read it
 * builds the concrete DAL with the ConnectionProvider inherited from DALBase and stores it in its
 * private field. Later reads return that stored instance. The base is constructed from the global
 * user's connection info, so every DAL created here gets this object's provider. No call order is
 * needed, and a DAL whose property is never read is never created.
 */
#region File opening header
#region Using directives

using System.Diagnostics;

using DALRINOR.Common.DB.PCL;

using VELVATEC;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign.PCL.OM;
#endregion
#endregion
namespace VELVATEC.Roadsoft.Sign
{
	#region SignSQLServerDataAccessLayer

	/// <summary>
	/// SignSQLServerDataAccessLayer Class
	/// Implements DataAccessLayer interface (IDAL) as well as the ISignOMDataAccessLayer interface.
	/// Implements DataAccessLayerBase class.
	/// </summary>
	public class SignSQLServerDataAccessLayer : DALBase, ISignOMDataAccessLayer, IDAL
	{
		#region Private Variables

		/// <summary>
		/// Each of these fields is null until its matching property is first read and then holds
		/// the single instance that property returns. Nothing in this class sets a field back to
		/// null, so a created DAL lasts as long as this object.
		/// </summary>
		private CrewListDAL _CrewListDAL;
		private InspectionDAL _InspectionDAL;
		private MaintenanceDAL _MaintenanceDAL;
		private MUTCDDAL _MUTCDDAL;
		private RetroBlanketGroupDAL _RetroBlanketGroupDAL;
		private RetroControlGroupDAL _RetroControlGroupDAL;
		private RetroMeasurementDAL _RetroMeasurementDAL;
		private RetroProductDAL _RetroProductDAL;
		private RetroVisualDAL _RetroVisualDAL;
		private SignDAL _SignDAL;
		private SignConditionDAL _SignConditionDAL;
		private SignDefaultDAL _SignDefaultDAL;
		private SignDetailsDAL _SignDetailsDAL;
		private SignLibraryDAL _SignLibraryDAL;
		private SignLibraryItemDAL _SignLibraryItemDAL;
		private SignRetroDAL _SignRetroDAL;
		private SupportDAL _SupportDAL;
		private SupportDefaultDAL _SupportDefaultDAL;
		private SupportDetailsDAL _SupportDetailsDAL;
		private WorkOrderDAL _WorkOrderDAL;
		private WorkOrderAssetDAL _WorkOrderAssetDAL;
		#endregion
		#region Constructors

		// Constructor
		internal SignSQLServerDataAccessLayer() : base(CoreUtils.GlobalUserInfo.ConnectionInfo) { }

		#endregion
		#region Interface Methods

		/// <summary>
		/// The return type is the interface, so callers depend on ICrewListDAL rather than on the
		/// concrete class stored in the field.
		/// </summary>
		public ICrewListDAL CrewList
		{
			// DebuggerStepThrough makes the debugger step over this getter instead of into it,
			// which keeps the lazy creation out of the way while stepping through callers.
			[DebuggerStepThrough]
			get
			{
				// ??= assigns only when the field is null. The first read builds a CrewListDAL on
				// ConnectionProvider, and a second read skips creation and returns that same
				// object.
				_CrewListDAL ??= new CrewListDAL(ConnectionProvider);
				return _CrewListDAL;
			}
		}

		public IInspectionDAL Inspection
		{
			[DebuggerStepThrough]
			get
			{
				_InspectionDAL ??= new InspectionDAL(ConnectionProvider);
				return _InspectionDAL;
			}
		}

		public IMaintenanceDAL Maintenance
		{
			[DebuggerStepThrough]
			get
			{
				_MaintenanceDAL ??= new MaintenanceDAL(ConnectionProvider);
				return _MaintenanceDAL;
			}
		}

		public IMUTCDDAL MUTCD
		{
			[DebuggerStepThrough]
			get
			{
				// Same lazy creation as the properties above, with this DAL also built on the
				// shared ConnectionProvider.
				_MUTCDDAL ??= new MUTCDDAL(ConnectionProvider);
				return _MUTCDDAL;
			}
		}

		public IRetroBlanketGroupDAL RetroBlanketGroup
		{
			[DebuggerStepThrough]
			get
			{
				_RetroBlanketGroupDAL ??= new RetroBlanketGroupDAL(ConnectionProvider);
				return _RetroBlanketGroupDAL;
			}
		}

		public IRetroControlGroupDAL RetroControlGroup
		{
			[DebuggerStepThrough]
			get
			{
				_RetroControlGroupDAL ??= new RetroControlGroupDAL(ConnectionProvider);
				return _RetroControlGroupDAL;
			}
		}

		public IRetroMeasurementDAL RetroMeasurement
		{
			[DebuggerStepThrough]
			get
			{
				_RetroMeasurementDAL ??= new RetroMeasurementDAL(ConnectionProvider);
				return _RetroMeasurementDAL;
			}
		}

		public IRetroProductDAL RetroProduct
		{
			[DebuggerStepThrough]
			get
			{
				_RetroProductDAL ??= new RetroProductDAL(ConnectionProvider);
				return _RetroProductDAL;
			}
		}

		public IRetroVisualDAL RetroVisual
		{
			[DebuggerStepThrough]
			get
			{
				_RetroVisualDAL ??= new RetroVisualDAL(ConnectionProvider);
				return _RetroVisualDAL;
			}
		}

		public ISignDAL Sign
		{
			[DebuggerStepThrough]
			get
			{
				// Any state the Sign DAL keeps between calls is shared by every caller of this
				// property, because the same stored instance is returned each time.
				_SignDAL ??= new SignDAL(ConnectionProvider);
				return _SignDAL;
			}
		}

		public ISignConditionDAL SignCondition
		{
			[DebuggerStepThrough]
			get
			{
				_SignConditionDAL ??= new SignConditionDAL(ConnectionProvider);
				return _SignConditionDAL;
			}
		}

		public ISignDefaultDAL SignDefault
		{
			[DebuggerStepThrough]
			get
			{
				_SignDefaultDAL ??= new SignDefaultDAL(ConnectionProvider);
				return _SignDefaultDAL;
			}
		}

		public ISignDetailsDAL SignDetails
		{
			[DebuggerStepThrough]
			get
			{
				_SignDetailsDAL ??= new SignDetailsDAL(ConnectionProvider);
				return _SignDetailsDAL;
			}
		}

		public ISignLibraryDAL SignLibrary
		{
			[DebuggerStepThrough]
			get
			{
				_SignLibraryDAL ??= new SignLibraryDAL(ConnectionProvider);
				return _SignLibraryDAL;
			}
		}

		public ISignLibraryItemDAL SignLibraryItem
		{
			[DebuggerStepThrough]
			get
			{
				_SignLibraryItemDAL ??= new SignLibraryItemDAL(ConnectionProvider);
				return _SignLibraryItemDAL;
			}
		}

		public ISignRetroDAL SignRetro
		{
			[DebuggerStepThrough]
			get
			{
				// Building on ConnectionProvider ties this DAL to the connection info passed to
				// the base constructor.
				_SignRetroDAL ??= new SignRetroDAL(ConnectionProvider);
				return _SignRetroDAL;
			}
		}

		public ISupportDAL Support
		{
			[DebuggerStepThrough]
			get
			{
				_SupportDAL ??= new SupportDAL(ConnectionProvider);
				return _SupportDAL;
			}
		}

		public ISupportDefaultDAL SupportDefault
		{
			[DebuggerStepThrough]
			get
			{
				_SupportDefaultDAL ??= new SupportDefaultDAL(ConnectionProvider);
				return _SupportDefaultDAL;
			}
		}

		public ISupportDetailsDAL SupportDetails
		{
			[DebuggerStepThrough]
			get
			{
				_SupportDetailsDAL ??= new SupportDetailsDAL(ConnectionProvider);
				return _SupportDetailsDAL;
			}
		}

		public IWorkOrderDAL WorkOrder
		{
			[DebuggerStepThrough]
			get
			{
				_WorkOrderDAL ??= new WorkOrderDAL(ConnectionProvider);
				return _WorkOrderDAL;
			}
		}

		public IWorkOrderAssetDAL WorkOrderAsset
		{
			[DebuggerStepThrough]
			get
			{
				// Follows the same pattern as the other properties, so work order asset access is
				// created only when first needed.
				_WorkOrderAssetDAL ??= new WorkOrderAssetDAL(ConnectionProvider);
				return _WorkOrderAssetDAL;
			}
		}

		#endregion
	}

	#endregion
}
