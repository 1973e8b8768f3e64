/*
 * Groups the crash data-access objects behind ICrashOMDataAccessLayer. The internal constructor
 * takes its connection info from GlobalUserInfo. Each of the Crash, CrashLocation and Weight
 * properties builds its DAL on first read with that connection provider and then returns the
 * cached instance.
 */
using System.Data.SqlTypes;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using static VELVATEC.Roadsoft.Core.CoreUtils;
using VELVATEC.Roadsoft.Crash.OM;

namespace VELVATEC.Roadsoft.Crash
{
	public class CrashSQLServerDataAccessLayer : DALBase, ICrashOMDataAccessLayer
	{
		#region Ctor
		internal CrashSQLServerDataAccessLayer() : base(GlobalUserInfo.ConnectionInfo) {}
		#endregion

		#region ICrashOMDataAccessLayer - Members

		private CrashDAL _CrashDAL;
		/// <summary>
		/// Later reads on the same instance return the CrashDAL created on the first read.
		/// </summary>
		public ICrashDAL Crash
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				if (this._CrashDAL == null)
					this._CrashDAL = new CrashDAL(ConnectionProvider);
				return _CrashDAL;
			}
		}

		private CrashLocationDAL _CrashLocationDAL;
		public ICrashLocationDAL CrashLocation
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				if (this._CrashLocationDAL == null)
					this._CrashLocationDAL = new CrashLocationDAL(ConnectionProvider);
				return _CrashLocationDAL;
			}
		}

		private WeightDAL _WeightDAL;
		public IWeightDAL Weight
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				if (this._WeightDAL == null)
					this._WeightDAL = new WeightDAL(ConnectionProvider);
				return _WeightDAL;
			}
		}

		#endregion
	}
}
