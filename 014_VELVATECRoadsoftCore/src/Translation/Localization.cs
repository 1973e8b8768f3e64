/*
 * Supplies localized user-interface text for the core assembly through one read-only static
 * property per resource key. A static constructor runs once, before any property is first used. It
 * sets the calling thread's UI culture to match its formatting culture, stores that culture, and
 * builds a ResourceManager over the LocalizedStrings resources embedded in the executing assembly.
 * Every property then asks that manager for the string whose key equals the property's name and
 * passes the stored culture each time. Lookups therefore do not follow later changes to any
 * thread's culture.
 */
using System.Text;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;

namespace VELVATEC.Roadsoft.Core.Translation {
    /// <summary>
    /// Being static, the class keeps one culture and one resource manager for the whole process,
    /// and callers cannot supply their own culture per call.
    /// </summary>
    internal static class Localization {

        /// <summary>
        /// Created once in the type initializer; it loads culture-specific resource sets lazily on
        /// the first GetString for each culture, falling back from a specific culture to its parent
        /// and then to the neutral resources embedded under the given base name.
        /// </summary>
        private static ResourceManager _ResMan;
        /// <summary>
        /// Captured once from CultureInfo.CurrentCulture at type initialization; for example, if
        /// the process starts under fr-CA and the thread culture is later switched to en-US,
        /// lookups still resolve against fr-CA, then fr, then the neutral strings.
        /// </summary>
        private static CultureInfo _CurrentCultureInfo;

        /// <summary>
        /// The runtime runs this once, on whichever thread first touches a member; only that
        /// thread's CurrentUICulture is changed, and other threads keep their own UI culture.
        /// </summary>
        static Localization() {
            // Copies the formatting culture into the UI culture, so on this thread other resource
            // lookups that rely on CurrentUICulture also follow the regional setting rather than
            // the installed UI language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
            _CurrentCultureInfo = CultureInfo.CurrentCulture;
            // The base name must match the manifest name of the embedded resources; a mismatch is
            // not detected here but surfaces as MissingManifestResourceException on the first
            // property read, outside the type initializer, so it is not wrapped in
            // TypeInitializationException.
            _ResMan = new ResourceManager("VELVATEC.Roadsoft.Core.Translation.LocalizedStrings", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Each property performs a fresh lookup on every read rather than caching; GetString
        /// returns null when the key is absent from both the culture-specific and the neutral
        /// resources, so callers receive null instead of an exception for a missing entry.
        /// </summary>
        internal static string Browse {
            get {
                return _ResMan.GetString("Browse", _CurrentCultureInfo);
            }
        }

        internal static string BrowseForLDCExport {
            get {
                return _ResMan.GetString("BrowseForLDCExport", _CurrentCultureInfo);
            }
        }

        internal static string BrowseForRoadsoftExport {
            get {
                return _ResMan.GetString("BrowseForRoadsoftExport", _CurrentCultureInfo);
            }
        }

        internal static string Cancel {
            get {
                return _ResMan.GetString("Cancel", _CurrentCultureInfo);
            }
        }

        internal static string Culvert {
            get {
                return _ResMan.GetString("Culvert", _CurrentCultureInfo);
            }
        }

        internal static string Driveway {
            get {
                return _ResMan.GetString("Driveway", _CurrentCultureInfo);
            }
        }

        internal static string FileNotFound {
            get {
                return _ResMan.GetString("FileNotFound", _CurrentCultureInfo);
            }
        }

        internal static string Guardrail {
            get {
                return _ResMan.GetString("Guardrail", _CurrentCultureInfo);
            }
        }

        /// <summary>
        /// Key strings are literal copies of the property names; renaming a property leaves its
        /// lookup key unchanged, and changing a key without a matching entry in LocalizedStrings
        /// makes the property return null.
        /// </summary>
        internal static string Import {
            get {
                return _ResMan.GetString("Import", _CurrentCultureInfo);
            }
        }

        internal static string ImportDataFromLDC {
            get {
                return _ResMan.GetString("ImportDataFromLDC", _CurrentCultureInfo);
            }
        }

        internal static string ImportRoadsoftData {
            get {
                return _ResMan.GetString("ImportRoadsoftData", _CurrentCultureInfo);
            }
        }

        internal static string ImportSelectedFile {
            get {
                return _ResMan.GetString("ImportSelectedFile", _CurrentCultureInfo);
            }
        }

        internal static string Intersection {
            get {
                return _ResMan.GetString("Intersection", _CurrentCultureInfo);
            }
        }

        internal static string InventorySegments {
            get {
                return _ResMan.GetString("InventorySegments", _CurrentCultureInfo);
            }
        }

        internal static string LDCExport {
            get {
                return _ResMan.GetString("LDCExport", _CurrentCultureInfo);
            }
        }

        internal static string LinearPavementMarking {
            get {
                return _ResMan.GetString("LinearPavementMarking", _CurrentCultureInfo);
            }
        }

        internal static string ListOfRecentRSExportFiles {
            get {
                return _ResMan.GetString("ListOfRecentRSExportFiles", _CurrentCultureInfo);
            }
        }

        internal static string MapLegendsAndFilters {
            get {
                return _ResMan.GetString("MapLegendsAndFilters", _CurrentCultureInfo);
            }
        }

        internal static string No {
            get {
                return _ResMan.GetString("No", _CurrentCultureInfo);
            }
        }

        internal static string PointPavementMarking {
            get {
                return _ResMan.GetString("PointPavementMarking", _CurrentCultureInfo);
            }
        }

        internal static string RatingSurfaceSegments {
            get {
                return _ResMan.GetString("RatingSurfaceSegments", _CurrentCultureInfo);
            }
        }

        internal static string RecentImportFolders {
            get {
                return _ResMan.GetString("RecentImportFolders", _CurrentCultureInfo);
            }
        }

        internal static string RecentImportedFile {
            get {
                return _ResMan.GetString("RecentImportedFile", _CurrentCultureInfo);
            }
        }

        internal static string RemoveFromRecentImports {
            get {
                return _ResMan.GetString("RemoveFromRecentImports", _CurrentCultureInfo);
            }
        }

        internal static string RoadsoftExport {
            get {
                return _ResMan.GetString("RoadsoftExport", _CurrentCultureInfo);
            }
        }

        internal static string RoadsoftCompressedExport {
            get {
                return _ResMan.GetString("RoadsoftCompressedExport", _CurrentCultureInfo);
            }
        }

        internal static string SelectAll {
            get {
                return _ResMan.GetString("SelectAll", _CurrentCultureInfo);
            }
        }

        internal static string SelectDataType {
            get {
                return _ResMan.GetString("SelectDataType", _CurrentCultureInfo);
            }
        }

        /// <summary>
        /// The lookup key is spelled exactly as the property is, so the entry in LocalizedStrings
        /// must carry this same spelling for the value to be found.
        /// </summary>
        internal static string SelectDateTypeToImport {
            get {
                return _ResMan.GetString("SelectDateTypeToImport", _CurrentCultureInfo);
            }
        }

        internal static string SelectedFileNotFound {
            get {
                return _ResMan.GetString("SelectedFileNotFound", _CurrentCultureInfo);
            }
        }

        internal static string SelectNone {
            get {
                return _ResMan.GetString("SelectNone", _CurrentCultureInfo);
            }
        }

        internal static string Sidewalk {
            get {
                return _ResMan.GetString("Sidewalk", _CurrentCultureInfo);
            }
        }

        internal static string Sign {
            get {
                return _ResMan.GetString("Sign", _CurrentCultureInfo);
            }
        }

        internal static string Yes {
            get {
                return _ResMan.GetString("Yes", _CurrentCultureInfo);
            }
        }

        internal static string YouHaveToSelectImportDataType {
            get {
                return _ResMan.GetString("YouHaveToSelectImportDataType", _CurrentCultureInfo);
            }
        }

        /// <summary>
        /// The properties below follow the same pattern, and their order in the class has no effect
        /// on lookup, since each reads its own key independently.
        /// </summary>
        internal static string BrowseForFolderTooltip {
            get {
                return _ResMan.GetString("BrowseForFolderTooltip", _CurrentCultureInfo);
            }
        }

        internal static string BrowseToFWDataFolder {
            get {
                return _ResMan.GetString("BrowseToFWDataFolder", _CurrentCultureInfo);
            }
        }

        internal static string DataFromFolder {
            get {
                return _ResMan.GetString("DataFromFolder", _CurrentCultureInfo);
            }
        }

        internal static string DataFromRSCD {
            get {
                return _ResMan.GetString("DataFromRSCD", _CurrentCultureInfo);
            }
        }

        internal static string FollowingFilesAreMissing {
            get {
                return _ResMan.GetString("FollowingFilesAreMissing", _CurrentCultureInfo);
            }
        }

        internal static string FWDataDetected {
            get {
                return _ResMan.GetString("FWDataDetected", _CurrentCultureInfo);
            }
        }

        internal static string InvalidFWDataPath {
            get {
                return _ResMan.GetString("InvalidFWDataPath", _CurrentCultureInfo);
            }
        }

        internal static string LoadData {
            get {
                return _ResMan.GetString("LoadData", _CurrentCultureInfo);
            }
        }

        internal static string LoadFWData {
            get {
                return _ResMan.GetString("LoadFWData", _CurrentCultureInfo);
            }
        }

        internal static string NoValidJurisdictionFound {
            get {
                return _ResMan.GetString("NoValidJurisdictionFound", _CurrentCultureInfo);
            }
        }

        internal static string PathDoesNotContainFWFiles {
            get {
                return _ResMan.GetString("PathDoesNotContainFWFiles", _CurrentCultureInfo);
            }
        }

        internal static string RSFWDataRequired {
            get {
                return _ResMan.GetString("RSFWDataRequired", _CurrentCultureInfo);
            }
        }

        internal static string RSRequiresBasicFWData {
            get {
                return _ResMan.GetString("RSRequiresBasicFWData", _CurrentCultureInfo);
            }
        }

        /// <summary>
        /// A read from a worker thread whose culture differs still resolves against the culture
        /// stored at type initialization, because that culture is passed explicitly instead of
        /// being read from the calling thread.
        /// </summary>
        internal static string CopyingFWDataFiles {
            get {
                return _ResMan.GetString("CopyingFWDataFiles", _CurrentCultureInfo);
            }
        }

        internal static string DownloadingFWData {
            get {
                return _ResMan.GetString("DownloadingFWData", _CurrentCultureInfo);
            }
        }

        internal static string DriveNotReady {
            get {
                return _ResMan.GetString("DriveNotReady", _CurrentCultureInfo);
            }
        }

        internal static string FWFilesNotFoundAtPath {
            get {
                return _ResMan.GetString("FWFilesNotFoundAtPath", _CurrentCultureInfo);
            }
        }

        internal static string INIFileFoundMessageBoxTitle {
            get {
                return _ResMan.GetString("INIFileFoundMessageBoxTitle", _CurrentCultureInfo);
            }
        }

        /// <summary>
        /// As with every property, a resource entry whose value is not a string makes GetString
        /// throw InvalidOperationException rather than return null.
        /// </summary>
        internal static string RoadsoftINIFileFound {
            get {
                return _ResMan.GetString("RoadsoftINIFileFound", _CurrentCultureInfo);
            }
        }
    }
}
