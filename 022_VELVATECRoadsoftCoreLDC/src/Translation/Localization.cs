/*
 * Supplies the LDC module's user-facing strings, each read on demand from the LocalizedStrings
 * resources embedded in this assembly. A static constructor runs once, before the first property
 * is read, and fixes both the resource manager and the culture used for every later lookup. Each
 * property passes its own key and that stored culture to the shared manager, so all strings share
 * the culture chosen at first use. Changing the thread or process culture afterwards does not
 * change the text returned.
 */
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;

namespace VELVATEC.Roadsoft.Core.LDC.Translation
{
    /// <summary>
    /// Static so callers read strings as Localization.Cancel without an instance; internal keeps it
    /// inside this assembly.
    /// </summary>
    internal static class Localization
    {
        /// <summary>
        /// The runtime runs this once, on the first access to any member, so the culture captured
        /// is whichever is current on the thread that makes that first access.
        /// </summary>
        static Localization()
        {
            // Only the calling thread's UI culture is aligned with its formatting culture; other
            // threads keep their own. The lookups below pass an explicit culture, so they do not
            // depend on this setting.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
            // Captured once. If CurrentCulture is fr-CA here, every later lookup asks for fr-CA,
            // and the resource manager falls back to fr and then to the neutral resources for keys
            // missing from the more specific sets.
            _CurrentCultureInfo = CultureInfo.CurrentCulture;
            // The base name must match the embedded resource's name: namespace plus file name,
            // without extension or culture suffix. Satellite assemblies for other cultures are
            // located relative to the executing assembly, which is this one.
            _ResMan = new ResourceManager("VELVATEC.Roadsoft.Core.LDC.Translation.LocalizedStrings", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Shared by every property and assigned only in the static constructor.
        /// </summary>
        private static ResourceManager _ResMan;
        /// <summary>
        /// Passed explicitly to every GetString call instead of reading the thread's UI culture at
        /// call time.
        /// </summary>
        private static CultureInfo _CurrentCultureInfo;

        internal static string BrowseForLDCExport
        {
            // Every getter follows this pattern. The key string must match a resource entry name
            // exactly, because lookups are case-sensitive by default. A key found in no culture of
            // the fallback chain returns null rather than throwing.
            get { return _ResMan.GetString("BrowseForLDCExport", _CurrentCultureInfo); }
        }
        internal static string Cancel
        {
            get { return _ResMan.GetString("Cancel", _CurrentCultureInfo); }
        }
        internal static string Culvert
        {
            get { return _ResMan.GetString("Culvert", _CurrentCultureInfo); }
        }
        internal static string Driveway
        {
            get { return _ResMan.GetString("Driveway", _CurrentCultureInfo); }
        }
        internal static string FileNotFound
        {
            get { return _ResMan.GetString("FileNotFound", _CurrentCultureInfo); }
        }
        internal static string Guardrail
        {
            get { return _ResMan.GetString("Guardrail", _CurrentCultureInfo); }
        }
        internal static string Import
        {
            get { return _ResMan.GetString("Import", _CurrentCultureInfo); }
        }
        internal static string ImportDataFromLDC
        {
            get { return _ResMan.GetString("ImportDataFromLDC", _CurrentCultureInfo); }
        }
        internal static string ImportRoadsoftData
        {
            get { return _ResMan.GetString("ImportRoadsoftData", _CurrentCultureInfo); }
        }
        internal static string ImportSelectedFile
        {
            get { return _ResMan.GetString("ImportSelectedFile", _CurrentCultureInfo); }
        }
        internal static string ImportLDCData
        {
            get { return _ResMan.GetString("ImportLDCData", _CurrentCultureInfo); }
        }
        internal static string Intersection
        {
            get { return _ResMan.GetString("Intersection", _CurrentCultureInfo); }
        }
        internal static string InventorySegments
        {
            get { return _ResMan.GetString("InventorySegments", _CurrentCultureInfo); }
        }
        internal static string LDCExport
        {
            get { return _ResMan.GetString("LDCExport", _CurrentCultureInfo); }
        }
        internal static string LinearPavementMarking
        {
            get { return _ResMan.GetString("LinearPavementMarking", _CurrentCultureInfo); }
        }
        internal static string ListOfRecentRSExportFiles
        {
            get { return _ResMan.GetString("ListOfRecentRSExportFiles", _CurrentCultureInfo); }
        }
        internal static string MapLegendsAndFilters
        {
            get { return _ResMan.GetString("MapLegendsAndFilters", _CurrentCultureInfo); }
        }
        internal static string No
        {
            get { return _ResMan.GetString("No", _CurrentCultureInfo); }
        }
        internal static string PointPavementMarking
        {
            get { return _ResMan.GetString("PointPavementMarking", _CurrentCultureInfo); }
        }
        internal static string RatingSurfaceSegments
        {
            get { return _ResMan.GetString("RatingSurfaceSegments", _CurrentCultureInfo); }
        }
        internal static string RecentImportFolders
        {
            get { return _ResMan.GetString("RecentImportFolders", _CurrentCultureInfo); }
        }
        internal static string RecentImportedFile
        {
            get { return _ResMan.GetString("RecentImportedFile", _CurrentCultureInfo); }
        }
        internal static string RemoveFromRecentImports
        {
            get { return _ResMan.GetString("RemoveFromRecentImports", _CurrentCultureInfo); }
        }
        internal static string RoadsoftExport
        {
            get { return _ResMan.GetString("RoadsoftExport", _CurrentCultureInfo); }
        }
        internal static string RoadsoftCompressedExport
        {
            get { return _ResMan.GetString("RoadsoftCompressedExport", _CurrentCultureInfo); }
        }
        internal static string SelectAll
        {
            get { return _ResMan.GetString("SelectAll", _CurrentCultureInfo); }
        }
        internal static string SelectDataType
        {
            get { return _ResMan.GetString("SelectDataType", _CurrentCultureInfo); }
        }
        internal static string SelectDateTypeToImport
        {
            // The key string is what gets looked up, not the property name. Keep the key in step
            // with the resource file whenever either one is edited.
            get { return _ResMan.GetString("SelectDateTypeToImport", _CurrentCultureInfo); }
        }
        internal static string SelectedFileNotFound
        {
            get { return _ResMan.GetString("SelectedFileNotFound", _CurrentCultureInfo); }
        }
        internal static string SelectNone
        {
            get { return _ResMan.GetString("SelectNone", _CurrentCultureInfo); }
        }
        internal static string Sidewalk
        {
            get { return _ResMan.GetString("Sidewalk", _CurrentCultureInfo); }
        }
        internal static string Sign
        {
            get { return _ResMan.GetString("Sign", _CurrentCultureInfo); }
        }
        internal static string Yes
        {
            get { return _ResMan.GetString("Yes", _CurrentCultureInfo); }
        }
        internal static string YouHaveToSelectImportDataType
        {
            get { return _ResMan.GetString("YouHaveToSelectImportDataType", _CurrentCultureInfo); }
        }


        /// <summary>
        /// The getters from here down use the same shared manager and stored culture. They differ
        /// from the group above only in their keys.
        /// </summary>
        internal static string BrowseForFolderTooltip
        {
            get { return _ResMan.GetString("BrowseForFolderTooltip", _CurrentCultureInfo); }
        }
        internal static string BrowseToFWDataFolder
        {
            get { return _ResMan.GetString("BrowseToFWDataFolder", _CurrentCultureInfo); }
        }
        internal static string DataFromFolder
        {
            get { return _ResMan.GetString("DataFromFolder", _CurrentCultureInfo); }
        }
        internal static string DataFromRSCD
        {
            get { return _ResMan.GetString("DataFromRSCD", _CurrentCultureInfo); }
        }
        internal static string FollowingFilesAreMissing
        {
            get { return _ResMan.GetString("FollowingFilesAreMissing", _CurrentCultureInfo); }
        }
        internal static string FWDataDetected
        {
            get { return _ResMan.GetString("FWDataDetected", _CurrentCultureInfo); }
        }
        internal static string InvalidFWDataPath
        {
            get { return _ResMan.GetString("InvalidFWDataPath", _CurrentCultureInfo); }
        }
        internal static string LoadData
        {
            get { return _ResMan.GetString("LoadData", _CurrentCultureInfo); }
        }
        internal static string LoadFWData
        {
            get { return _ResMan.GetString("LoadFWData", _CurrentCultureInfo); }
        }
        internal static string NoValidJurisdictionFound
        {
            get { return _ResMan.GetString("NoValidJurisdictionFound", _CurrentCultureInfo); }
        }
        internal static string PathDoesNotContainFWFiles
        {
            get { return _ResMan.GetString("PathDoesNotContainFWFiles", _CurrentCultureInfo); }
        }
        internal static string RSFWDataRequired
        {
            get { return _ResMan.GetString("RSFWDataRequired", _CurrentCultureInfo); }
        }
        internal static string RSRequiresBasicFWData
        {
            // Nothing is cached per property, so each read performs a fresh lookup. The
            // ResourceManager keeps the resource sets it has loaded, so repeated reads do not
            // reload the resources.
            get { return _ResMan.GetString("RSRequiresBasicFWData", _CurrentCultureInfo); }
        }
    }
}
