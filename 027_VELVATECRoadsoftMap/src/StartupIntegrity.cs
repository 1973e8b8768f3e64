using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Utils;
using DALRINOR.DockPanelSuite;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Map
{
	internal static class StartupIntegrity
	{
		/// <summary>
		/// Tries to load framework data through CoreDBUtils; on failure it tells the user Roadsoft
		/// is shutting down and returns false so the caller stops startup.
		/// </summary>
		private static bool AttemptLoadFramework(IWin32Window ownerForm)
		{
			bool success = CoreDBUtils.LoadFrameworkData(ownerForm);

			if (!success)
			{
				MessageBox.Show(ownerForm,
								"Unable to run Roadsoft without Framework Data.",
								"Shutting Down",
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Second check in PerformStartupChecks. It reads the version info again and blocks startup
		/// for a corrupt or locked database.
		/// </summary>
		private static bool EnsureDatabaseStateIsValid(Form ownerForm, SqlDBConnectionInfo connectionInfo)
		{
			DBVersionInfo dbVersionInfo = GetDBVersionInfo(ownerForm, connectionInfo);

			if (dbVersionInfo.Status == RoadsoftDBStatus.ImportOrMigrationFailed)
			{
				// The message is routed through DoOnUIThread so the box is raised on the form's UI
				// thread.
				ownerForm.DoOnUIThread(
					() =>
					{
						MessageBox.Show(
							ownerForm,
							"It appears that the Roadsoft database is corrupt due to an aborted import or failed migration." +
							"\n\nYou will have to restore a backup to continue.",
							"Roadsoft Database Corrupt",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);
					});

				return false;
			}

			// Either in-progress state blocks connecting. It is temporary, unlike the failed case,
			// so the message asks the user to wait rather than restore a backup.
			if (dbVersionInfo.Status == RoadsoftDBStatus.ImportInProgress ||
				dbVersionInfo.Status == RoadsoftDBStatus.MigrationInProgress)
			{
				ownerForm.DoOnUIThread(
					() =>
					{
						MessageBox.Show(
							ownerForm,
							"The database is currently locked for import/migration." +
							Environment.NewLine +
							"You will have to wait until the import/migration is complete before connecting again.",
							"Roadsoft Database Locked",
							MessageBoxButtons.OK,
							MessageBoxIcon.Asterisk);
					});

				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks run in this order: framework data, then missing base lookup tables, then
		/// intersection shapes for non-Renteno databases. Any failure stops startup.
		/// </summary>
		public static bool EnsureHasValidFramework(Form ownerForm)
		{
			// A load is attempted only when the framework is invalid. After a successful load the
			// shape flag is cleared, so EnsureHasIntersectionShapes checks the newly loaded data
			// again.
			if (!CoreDBUtils.RSDBHasValidFramework())
			{
				if (!AttemptLoadFramework(ownerForm))
					return false;

				Settings.Default.NonMiCheckedIntShapes = false;
			}

			// Missing base lookup tables are loaded even when the framework was already valid; an
			// empty list skips the load entirely.
			List<string> missingTablesList = CoreDBUtils.GetMissingRSDBBaseLookupTableNames(Utils.ConnectionInfo);

			if (missingTablesList.Count > 0)
			{
				if (!CoreDBUtils.LoadMissingBaseLookupData(ownerForm, Utils.ConnectionInfo, missingTablesList))
				{
					ownerForm.DoOnUIThread(
						() =>
						{
							MessageBox.Show(ownerForm,
											"Unable to run Roadsoft without required Framework Data.",
											"Shutting Down",
											MessageBoxButtons.OK,
											MessageBoxIcon.Exclamation);
						});

					return false;
				}
			}

			FWVersionInfo fwVerInfo = new FWVersionInfo(CoreUtils.GlobalUserInfo.ConnectionInfo);

			// Renteno databases skip the intersection shape check entirely.
			if (fwVerInfo.IsRenteno)
				return true;

			return EnsureHasIntersectionShapes();
		}

		/// <summary>
		/// Returns true without querying when the flag is already set or the database version is
		/// below 7.6.0.0. Otherwise it counts the rows of RSUser.TTK_Intersection_FEA and creates
		/// shapes only when that count is zero.
		/// </summary>
		private static bool EnsureHasIntersectionShapes()
		{
			DBVersionInfo dbVerInfo = DBVersionInfo.Load(CoreUtils.GlobalUserInfo.ConnectionInfo);

			if (Settings.Default.NonMiCheckedIntShapes ||
				dbVerInfo.CurrentDBVersion < new Version("7.6.0.0"))
				return true;

			var numIntersectionShapes = 0;

			if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_Intersection_FEA"))
			{
				object scalarResult = DALUtils.Inline.GetScalar(
					Utils.ConnectionInfo,
					"SELECT COUNT(ID) FROM RSUser.TTK_Intersection_FEA");

				// TryParse leaves the count at 0 when the result does not parse, and a missing
				// table also leaves it at 0; both cases lead to shape creation.
				int.TryParse(scalarResult.ToSafeString(), out numIntersectionShapes);
			}

			if (numIntersectionShapes > 0)
			{
				Settings.Default.NonMiCheckedIntShapes = true;
				return true;
			}

			// The flag is set only on success, so a failed creation is retried on the next
			// startup.
			bool success = CoreDBUtils.CreateIntersectionShapes();

			if (success)
				Settings.Default.NonMiCheckedIntShapes = true;

			return success;
		}

		private static bool EnsureMinimumDatabaseVersion(IWin32Window ownerForm, SqlDBConnectionInfo connectionInfo)
		{
			Version minimumVersion = new Version(6, 9, 0, 4);

			DBVersionInfo dbVerInfo = null;

			try
			{
				dbVerInfo = GetDBVersionInfo(ownerForm, connectionInfo);
			}
			catch (DBVersionInfoException ex)
			{
				MessageBox.Show(ownerForm,
								ex.Message,
								"Version Mismatch",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);

				return false;
			}

			if (dbVerInfo == null)
				return false;

			if (dbVerInfo.CurrentDBVersion < minimumVersion)
			{
				MessageBox.Show((IWin32Window) null,
								"Unable to start Roadsoft." + "\n\n" +
								"Minimum Required Version: " + minimumVersion + "\n" +
								"Your Database Version: " + dbVerInfo.CurrentDBVersion + "\n\n" +
								"Contact Roadsoft Technical Support (" + Utils.TechSupportInfo + ").",
								"Shutting Down",
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Loads version info for the application's release version. On null it shows a message and
		/// returns null, so callers must check for null.
		/// </summary>
		private static DBVersionInfo GetDBVersionInfo(IWin32Window ownerForm, SqlDBConnectionInfo connectionInfo)
		{
			DBVersionInfo dbVerInfo = DBVersionInfo.Load(connectionInfo, Utils.ReleaseVersion);

			if (dbVerInfo == null)
			{
				MessageBox.Show(ownerForm,
								"Unable to determine current database version..",
								"Shutting Down",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);

				return null;
			}

			return dbVerInfo;
		}

		/// <summary>
		/// The minimum version is checked before the database status is read, so a too-old database
		/// is reported first. Returns true only when both checks pass.
		/// </summary>
		public static bool PerformStartupChecks(Form ownerForm, SqlDBConnectionInfo connectionInfo)
		{
			bool passedDbVersionCheck = EnsureMinimumDatabaseVersion(ownerForm, connectionInfo);

			if (!passedDbVersionCheck)
				return false;

			bool passedDbAccessCheck = EnsureDatabaseStateIsValid(ownerForm, connectionInfo);

			if (!passedDbAccessCheck)
				return false;

			return true;
		}
	}
}
