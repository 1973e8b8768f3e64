using System.Data.SqlClient;
using System.Diagnostics;

namespace VELVATEC.Roadsoft.Crash.OM
{
	/// <summary>
	/// A static container for holding a crash object model data access layer.
	/// </summary>
	public static class DAL
	{
		#region private fields declaration
			/// <summary>
			/// Holds the one data access layer used by every lookup in this namespace; it stays
			/// null until the application assigns it.
			/// </summary>
			private static ICrashOMDataAccessLayer _CrashOMDAL;
		#endregion

		#region properties
		/// <summary>
		/// Gets or sets the data access layer associated with Crash.OM.
		/// </summary>
		/// <value>The CrashOM data access layer.</value>
		public static ICrashOMDataAccessLayer OMDAL
		{
			[DebuggerStepThrough]
			get
			{
				// Lookup constructors read ConnectionProvider from this, so it must be set before
				// any lookup is built or a NullReferenceException follows.
				return _CrashOMDAL;
			}
			[DebuggerStepThrough]
			set
			{
				// Reference comparison only; assigning the same instance again does nothing.
				if (_CrashOMDAL != value)
					_CrashOMDAL = value;
			}
		}
		#endregion
	}
}
