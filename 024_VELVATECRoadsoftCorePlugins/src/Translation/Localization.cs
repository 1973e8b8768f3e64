/*
 * Serves the plug-in's localized UI strings from the LocalizedStrings resources embedded in this
 * assembly. Every property passes a key spelled exactly like its own name to one shared
 * ResourceManager. Every lookup uses the culture captured once in the static constructor. That
 * constructor also sets the UI culture of whichever thread first touches the class. The class has
 * no other state and is read-only after it is initialized.
 */
using System.Reflection;
using System.Resources;
using System.Threading;



namespace VELVATEC.Roadsoft.Core.Plugins.Translation
{
	using System.Globalization;

	internal static class Localization
	{

		#region Constructor 

		/// <summary>
		/// The CLR runs this once, before the first property read, and blocks other threads until
		/// it has finished, so both fields are set before any getter uses them.
		/// </summary>
		static Localization()
		{
			// Only the thread that first touches the class gets its UI culture changed; other
			// threads keep their own.
			Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
			// Captured once, so a change to CurrentCulture after the first access does not change
			// the language these properties return.
			_CurrentCultureInfo = CultureInfo.CurrentCulture;
			// The base name must match the namespace-qualified name of the embedded resource. If
			// no usable resources are found, GetString throws MissingManifestResourceException at
			// the first lookup, not here.
			_ResMan = new ResourceManager("VELVATEC.Roadsoft.Core.Plugins.Translation.LocalizedStrings", Assembly.GetExecutingAssembly());
		}
		#endregion

		#region Resources 

		internal static string AddEditRoadsoftUsers
		{
			get
			{
				// Lookups fall back through parent cultures: with fr-CA captured, the key is tried
				// in fr-CA resources, then fr, then the neutral resources.
				return _ResMan.GetString("AddEditRoadsoftUsers", _CurrentCultureInfo);
			}
		}

		internal static string AddNewRSUser
		{
			get
			{
				// GetString returns null when the key is missing from every culture in the
				// fallback chain, so a misspelled key gives null rather than an exception.
				return _ResMan.GetString("AddNewRSUser", _CurrentCultureInfo);
			}
		}

		internal static string AddUser
		{
			get
			{
				// The string literal is the key that is looked up; renaming the property does not
				// change which resource entry it reads.
				return _ResMan.GetString("AddUser", _CurrentCultureInfo);
			}
		}

		internal static string ApplySavedFilter
		{
			get
			{
				return _ResMan.GetString("ApplySavedFilter", _CurrentCultureInfo);
			}
		}

		internal static string BackupBeforeImporting
		{
			get
			{
				// IgnoreCase is left at its default of false, so the key must match the resource
				// entry's casing exactly.
				return _ResMan.GetString("BackupBeforeImporting", _CurrentCultureInfo);
			}
		}

		internal static string BackupRoadsoftDatabase
		{
			get
			{
				return _ResMan.GetString("BackupRoadsoftDatabase", _CurrentCultureInfo);
			}
		}

		internal static string BackupNotCompleted
		{
			get
			{
				return _ResMan.GetString("BackupNotCompleted", _CurrentCultureInfo);
			}
		}

		internal static string Cancel
		{
			get
			{
				// ResourceManager caches the resource sets it loads, so repeated reads of a
				// property do not reload resources, though this class keeps no copy of the string.
				return _ResMan.GetString("Cancel", _CurrentCultureInfo);
			}
		}

		internal static string ChangeMyPassword
		{
			get
			{
				return _ResMan.GetString("ChangeMyPassword", _CurrentCultureInfo);
			}
		}

		internal static string ClearFilter
		{
			get
			{
				return _ResMan.GetString("ClearFilter", _CurrentCultureInfo);
			}
		}

		internal static string ClearSelection
		{
			get
			{
				return _ResMan.GetString("ClearSelection", _CurrentCultureInfo);
			}
		}

		internal static string ContinueWithImport
		{
			get
			{
				return _ResMan.GetString("ContinueWithImport", _CurrentCultureInfo);
			}
		}

		internal static string CreateESRIShapefile
		{
			get
			{
				return _ResMan.GetString("CreateESRIShapefile", _CurrentCultureInfo);
			}
		}

		internal static string CreateLDCExportFile
		{
			get
			{
				return _ResMan.GetString("CreateLDCExportFile", _CurrentCultureInfo);
			}
		}

		internal static string CreateRSExportContainingData
		{
			get
			{
				// GetString throws InvalidOperationException if the entry under this key holds a
				// non-string value.
				return _ResMan.GetString("CreateRSExportContainingData", _CurrentCultureInfo);
			}
		}

		internal static string DatabaseRestored
		{
			get
			{
				return _ResMan.GetString("DatabaseRestored", _CurrentCultureInfo);
			}
		}

		internal static string DeleteRSUser
		{
			get
			{
				return _ResMan.GetString("DeleteRSUser", _CurrentCultureInfo);
			}
		}

		internal static string DeleteUser
		{
			get
			{
				return _ResMan.GetString("DeleteUser", _CurrentCultureInfo);
			}
		}

		internal static string DoYouWantToBackup
		{
			get
			{
				return _ResMan.GetString("DoYouWantToBackup", _CurrentCultureInfo);
			}
		}

		internal static string DoYouWantToRebuild
		{
			get
			{
				return _ResMan.GetString("DoYouWantToRebuild", _CurrentCultureInfo);
			}
		}

		internal static string ExportDataForLDC
		{
			get
			{
				return _ResMan.GetString("ExportDataForLDC", _CurrentCultureInfo);
			}
		}

		internal static string ExportLayerToShapefile
		{
			get
			{
				return _ResMan.GetString("ExportLayerToShapefile", _CurrentCultureInfo);
			}
		}

		internal static string ExportRoadsoftData
		{
			get
			{
				return _ResMan.GetString("ExportRoadsoftData", _CurrentCultureInfo);
			}
		}

		internal static string GoogleIntegration
		{
			get
			{
				// Key names may include product names; they are only lookup keys, and the
				// displayed text comes from the resource entry.
				return _ResMan.GetString("GoogleIntegration", _CurrentCultureInfo);
			}
		}

		internal static string GoogleIntegrationSelectionWarning
		{
			get
			{
				return _ResMan.GetString("GoogleIntegrationSelectionWarning", _CurrentCultureInfo);
			}
		}

		internal static string ImportFailed
		{
			get
			{
				return _ResMan.GetString("ImportFailed", _CurrentCultureInfo);
			}
		}

		internal static string ImportLDCData
		{
			get
			{
				return _ResMan.GetString("ImportLDCData", _CurrentCultureInfo);
			}
		}

		internal static string ImportRoadsoftData
		{
			get
			{
				return _ResMan.GetString("ImportRoadsoftData", _CurrentCultureInfo);
			}
		}

		internal static string InvalidEntry
		{
			get
			{
				return _ResMan.GetString("InvalidEntry", _CurrentCultureInfo);
			}
		}

		internal static string LDCDataImported
		{
			get
			{
				return _ResMan.GetString("LDCDataImported", _CurrentCultureInfo);
			}
		}

		internal static string LDCImportFailedRolledBack
		{
			get
			{
				return _ResMan.GetString("LDCImportFailedRolledBack", _CurrentCultureInfo);
			}
		}

		internal static string LDCImportSuccessful
		{
			get
			{
				return _ResMan.GetString("LDCImportSuccessful", _CurrentCultureInfo);
			}
		}

		internal static string LoadSavedNetwork
		{
			get
			{
				return _ResMan.GetString("LoadSavedNetwork", _CurrentCultureInfo);
			}
		}

		internal static string ManageRoadsoftDatabases
		{
			get
			{
				return _ResMan.GetString("ManageRoadsoftDatabases", _CurrentCultureInfo);
			}
		}

		internal static string Map
		{
			get
			{
				// A value is guaranteed through fallback only if the key is also defined in the
				// neutral resources.
				return _ResMan.GetString("Map", _CurrentCultureInfo);
			}
		}

		internal static string MapOptions
		{
			get
			{
				return _ResMan.GetString("MapOptions", _CurrentCultureInfo);
			}
		}

		internal static string NetworkFilterBuilder
		{
			get
			{
				return _ResMan.GetString("NetworkFilterBuilder", _CurrentCultureInfo);
			}
		}

		internal static string NothingIsSelected
		{
			get
			{
				return _ResMan.GetString("NothingIsSelected", _CurrentCultureInfo);
			}
		}

		internal static string OpenLocationInGoogleMaps
		{
			get
			{
				return _ResMan.GetString("OpenLocationInGoogleMaps", _CurrentCultureInfo);
			}
		}

		internal static string GetPrintableGoogleMap
		{
			get
			{
				return _ResMan.GetString("GetPrintableGoogleMap", _CurrentCultureInfo);
			}
		}

		internal static string OpenLocationInGoogleStreetView
		{
			get
			{
				return _ResMan.GetString("OpenLocationInGoogleStreetView", _CurrentCultureInfo);
			}
		}

		internal static string OpenSelectionInGoogleEarth
		{
			get
			{
				return _ResMan.GetString("OpenSelectionInGoogleEarth", _CurrentCultureInfo);
			}
		}

		internal static string PasswordHasBeenResetTo
		{
			get
			{
				// The text is returned unchanged; this class applies no formatting or placeholder
				// substitution.
				return _ResMan.GetString("PasswordHasBeenResetTo", _CurrentCultureInfo);
			}
		}

		internal static string Permissions
		{
			get
			{
				return _ResMan.GetString("Permissions", _CurrentCultureInfo);
			}
		}

		internal static string ProjectReporting
		{
			get
			{
				return _ResMan.GetString("ProjectReporting", _CurrentCultureInfo);
			}
		}

		internal static string ResetPassword
		{
			get
			{
				return _ResMan.GetString("ResetPassword", _CurrentCultureInfo);
			}
		}

		internal static string ResetPasswordFor
		{
			get
			{
				return _ResMan.GetString("ResetPasswordFor", _CurrentCultureInfo);
			}
		}

		internal static string ResetRSUserPassword
		{
			get
			{
				return _ResMan.GetString("ResetRSUserPassword", _CurrentCultureInfo);
			}
		}

		internal static string RestoreRoadsoftDatabase
		{
			get
			{
				return _ResMan.GetString("RestoreRoadsoftDatabase", _CurrentCultureInfo);
			}
		}

		internal static string RoadsoftDatabaseCorrupt
		{
			get
			{
				return _ResMan.GetString("RoadsoftDatabaseCorrupt", _CurrentCultureInfo);
			}
		}

		internal static string RoadsoftDataImported
		{
			get
			{
				return _ResMan.GetString("RoadsoftDataImported", _CurrentCultureInfo);
			}
		}

		internal static string RoadsoftDataStatistics
		{
			get
			{
				return _ResMan.GetString("RoadsoftDataStatistics", _CurrentCultureInfo);
			}
		}

		internal static string RoadsoftImportFailedRolledBack
		{
			get
			{
				return _ResMan.GetString("RoadsoftImportFailedRolledBack", _CurrentCultureInfo);
			}
		}

		internal static string RoadsoftImportSuccessful
		{
			get
			{
				return _ResMan.GetString("RoadsoftImportSuccessful", _CurrentCultureInfo);
			}
		}

		/// <summary>
		/// A culture's resources can leave out entries, and any left-out entry falls back to its
		/// neutral value.
		/// </summary>
		internal static string RoadsoftWillReload
		{
			get
			{
				return _ResMan.GetString("RoadsoftWillReload", _CurrentCultureInfo);
			}
		}

		internal static string RSDBCorrupt
		{
			get
			{
				return _ResMan.GetString("RSDBCorrupt", _CurrentCultureInfo);
			}
		}

		internal static string RSRestartAfterRestore
		{
			get
			{
				return _ResMan.GetString("RSRestartAfterRestore", _CurrentCultureInfo);
			}
		}

		internal static string Save
		{
			get
			{
				return _ResMan.GetString("Save", _CurrentCultureInfo);
			}
		}

		internal static string SaveChanges
		{
			get
			{
				return _ResMan.GetString("SaveChanges", _CurrentCultureInfo);
			}
		}

		internal static string SaveChangesToRSUser
		{
			get
			{
				return _ResMan.GetString("SaveChangesToRSUser", _CurrentCultureInfo);
			}
		}

		internal static string SaveSelectionAsKML
		{
			get
			{
				return _ResMan.GetString("SaveSelectionAsKML", _CurrentCultureInfo);
			}
		}

		internal static string SaveSelectionAsNetwork
		{
			get
			{
				return _ResMan.GetString("SaveSelectionAsNetwork", _CurrentCultureInfo);
			}
		}

		internal static string SaveSelectionAsShapefile
		{
			get
			{
				return _ResMan.GetString("SaveSelectionAsShapefile", _CurrentCultureInfo);
			}
		}

		internal static string SelectedUserProperties
		{
			get
			{
				return _ResMan.GetString("SelectedUserProperties", _CurrentCultureInfo);
			}
		}

		internal static string SelectLocationToSaveKMLFile
		{
			get
			{
				return _ResMan.GetString("SelectLocationToSaveKMLFile", _CurrentCultureInfo);
			}
		}

		internal static string SelectLocationToSaveSHPFile
		{
			get
			{
				return _ResMan.GetString("SelectLocationToSaveSHPFile", _CurrentCultureInfo);
			}
		}

		/// <summary>
		/// Getters never write to either field, so concurrent reads share the same manager and
		/// culture without further coordination.
		/// </summary>
		internal static string ShuttingDown
		{
			get
			{
				return _ResMan.GetString("ShuttingDown", _CurrentCultureInfo);
			}
		}

		internal static string SmallSegmentTool
		{
			get
			{
				return _ResMan.GetString("SmallSegmentTool", _CurrentCultureInfo);
			}
		}

		internal static string UnableToRunWithoutFWData
		{
			get
			{
				return _ResMan.GetString("UnableToRunWithoutFWData", _CurrentCultureInfo);
			}
		}

		internal static string Undo
		{
			get
			{
				return _ResMan.GetString("Undo", _CurrentCultureInfo);
			}
		}

		internal static string UndoChanges
		{
			get
			{
				return _ResMan.GetString("UndoChanges", _CurrentCultureInfo);
			}
		}

		internal static string UndoChangesToRSUser
		{
			get
			{
				return _ResMan.GetString("UndoChangesToRSUser", _CurrentCultureInfo);
			}
		}

		internal static string UndoChangesToUser
		{
			get
			{
				return _ResMan.GetString("UndoChangesToUser", _CurrentCultureInfo);
			}
		}

		internal static string UserAdded
		{
			get
			{
				return _ResMan.GetString("UserAdded", _CurrentCultureInfo);
			}
		}

		internal static string UserNameAlreadyExists
		{
			get
			{
				return _ResMan.GetString("UserNameAlreadyExists", _CurrentCultureInfo);
			}
		}

		internal static string UserNameCantBeEmpty
		{
			get
			{
				return _ResMan.GetString("UserNameCantBeEmpty", _CurrentCultureInfo);
			}
		}

		internal static string UserOptions
		{
			get
			{
				return _ResMan.GetString("UserOptions", _CurrentCultureInfo);
			}
		}

		internal static string Users
		{
			get
			{
				return _ResMan.GetString("Users", _CurrentCultureInfo);
			}
		}

		internal static string ViewEditLookupTableDefinitions
		{
			get
			{
				return _ResMan.GetString("ViewEditLookupTableDefinitions", _CurrentCultureInfo);
			}
		}

		internal static string ViewLookupTables
		{
			get
			{
				// The last property follows the same pattern as the rest: one getter, one
				// GetString call.
				return _ResMan.GetString("ViewLookupTables", _CurrentCultureInfo);
			}
		}
		#endregion

		#region Variables 

		/// <summary>
		/// Assigned only in the static constructor and shared by all properties.
		/// </summary>
		private static ResourceManager _ResMan;
		/// <summary>
		/// Passed explicitly to each lookup, so these strings follow this captured culture rather
		/// than the calling thread's current UI culture.
		/// </summary>
		private static CultureInfo _CurrentCultureInfo;
		#endregion
	}
}
