using System;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Sidewalk.TSQL.PCL;

namespace VELVATEC.Roadsoft.Sidewalk {
	/// <summary>
	/// Provides a provider for database and user setting access
	/// </summary>
	/// <seealso cref="DALRINOR.Roadsoft.Sidewalk.OM.PCL.ISidewalkApp" />
	public class SidewalkApp : ISidewalkApp, IDisposable {
		SidewalkDBContext _OM;
		SidewalkSettings _Settings;

		/// <summary>
		/// Gets the database context that is used to access related database.
		/// </summary>
		/// <value>
		/// The database context
		/// </value>
		public SidewalkDBContext OM {
			get {
				// Created on first access with the global connection info. Dispose releases it
				// only if it was ever created.
				return _OM ?? (_OM = new SidewalkTSQLDAL(CoreUtils.GlobalUserInfo.ConnectionInfo));
			}
		}

		/// <summary>
		/// Gets the settings.
		/// </summary>
		/// <value>
		/// The settings.
		/// </value>
		public SidewalkSettings Settings {
			get {
				if (_Settings == null) {
					// The settings store is built once with the identity of the user who is signed
					// in at the time of first access. It is not rebuilt if that user later
					// changes.
					PortableUserInfo userInfo = new PortableUserInfo(
						CoreUtils.GlobalUserInfo.UserName,
						CoreUtils.GlobalUserInfo.Password,
						CoreUtils.GlobalUserInfo.ID,
						CoreUtils.GlobalUserInfo.SessionID);

					DBSettingsDAL innerSettings = new DBSettingsDAL(CoreUtils.GlobalUserInfo.ConnectionInfo, SchemaDAL.Current, userInfo, "dbo");
					_Settings = new SidewalkSettings(innerSettings);
				}

				return _Settings;
			}
		}

		/// <summary>
		/// Gets the settings.
		/// </summary>
		/// <value>
		/// The settings.
		/// </value>
		ISidewalkAppSettings ISidewalkApp.Settings => Settings;

		public void Dispose() {
			// Only the database context is disposed. The settings object is left to the garbage
			// collector.
			_OM?.Dispose();
		}
	}
}
