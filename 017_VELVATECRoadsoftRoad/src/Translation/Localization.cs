/*
 * Serves a fixed set of localized UI strings through one shared ResourceManager, using the culture
 * captured once in the static constructor. The static constructor runs before the first property
 * access. It sets that thread's UI culture to the current culture, stores that culture, and binds
 * the manager to the LocalizedStrings resources in the executing assembly. Each property then
 * looks up its own name as the resource key with the stored culture, so a culture change after
 * first use is not picked up.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace VELVATEC.Roadsoft.Road.Translation {
    // File: Localization.cs 
    // Class for localization of RSLD MainForm controls
    // Translations for this file can be added in Localization.XX-XX.resx

    internal static class Localization {

        /// <summary>
        /// Created once in the static constructor and shared by every property getter.
        /// </summary>
        private static ResourceManager _ResMan;
        /// <summary>
        /// Captured at first use and passed explicitly to every lookup, so later changes to the
        /// thread culture do not affect the returned strings.
        /// </summary>
        private static CultureInfo _CurrentCultureInfo;

        static Localization() {
            // Only the thread that first touches this class has its UI culture aligned here; any
            // other thread keeps its own.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
            _CurrentCultureInfo = CultureInfo.CurrentCulture;
            // The base name must match the namespace-qualified name of the embedded resource. A
            // culture without its own entry falls back to the neutral resources.
            _ResMan = new ResourceManager("VELVATEC.Roadsoft.Road.Translation.LocalizedStrings", Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Each getter uses its property name as the resource key, so the key in the resx files
        /// must be renamed together with the property, or GetString returns null.
        /// </summary>
        internal static string AddProjectUsingSelection {
            get { return _ResMan.GetString("AddProjectUsingSelection", _CurrentCultureInfo); }
        }

        internal static string DeteriorationCurveDefinition {
            get { return _ResMan.GetString("DeteriorationCurveDefinition", _CurrentCultureInfo); }
        }

        internal static string EnterSurfaceTypeForProject {
            get { return _ResMan.GetString("EnterSurfaceTypeForProject", _CurrentCultureInfo); }
        }

        internal static string EnterTreatmentForProject {
            get { return _ResMan.GetString("EnterTreatmentForProject", _CurrentCultureInfo); }
        }

        internal static string OpenSavedProject {
            get { return _ResMan.GetString("OpenSavedProject", _CurrentCultureInfo); }
        }

        internal static string PavementManagement {
            get { return _ResMan.GetString("PavementManagement", _CurrentCultureInfo); }
        }

        internal static string Projects {
            get { return _ResMan.GetString("Projects", _CurrentCultureInfo); }
        }

        internal static string ProjectSearchReports {
            get { return _ResMan.GetString("ProjectSearchReports", _CurrentCultureInfo); }
        }

        internal static string RebuildBRATETOR {
            get { return _ResMan.GetString("RebuildBRATETOR", _CurrentCultureInfo); }
        }
        
        internal static string ReSegmentExistingProject {
            get { return _ResMan.GetString("ReSegmentExistingProject", _CurrentCultureInfo); }
        }

        internal static string RoadReporting {
            get { return _ResMan.GetString("RoadReporting", _CurrentCultureInfo); }
        }
        
        internal static string StrategyEvalOptimization {
            get { return _ResMan.GetString("StrategyEvalOptimization", _CurrentCultureInfo); }
        }

        internal static string SurfaceConditionTrend {
            get { return _ResMan.GetString("SurfaceConditionTrend", _CurrentCultureInfo); }
        }

        internal static string SurfaceInfoMissing {
            get { return _ResMan.GetString("SurfaceInfoMissing", _CurrentCultureInfo); }
        }

        internal static string SurfaceTypeDefinition {
            get { return _ResMan.GetString("SurfaceTypeDefinition", _CurrentCultureInfo); }
        }

        internal static string TreatmentInfoMissing {
            get { return _ResMan.GetString("TreatmentInfoMissing", _CurrentCultureInfo); }
        }
    }
}
