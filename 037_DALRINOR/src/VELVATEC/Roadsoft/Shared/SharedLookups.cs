/*
 * Keeps one shared instance of each of five lookups in static fields, each built by its property
 * getter on first read and returned again on every later read. RefreshLookups calls Refresh only
 * on the lookups that have already been built, so a lookup never read is not created by a refresh.
 */
using System.Diagnostics;
using System.Linq;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Lookup references for different lookups shared across modules in RoadSoft
    /// </summary>
    public static class SharedLookups
    {
        #region members

        /// <summary>
        /// Each field stays null until its property is first read, and RefreshLookups relies on
        /// that null to skip lookups no caller has asked for.
        /// </summary>
        private static DALRINOR.Roadsoft.Shared.PCL.NFCLookup _NFCLookup;
        private static PriorityLookup _PriorityLookup;
        private static DALRINOR.Roadsoft.Shared.PCL.RuralUrbanDesignationLookup _RuralUrbanDesignationLookup;
        private static StatusLookup _StatusLookup;
        private static VolumeUnitsLookup _VolumeUnitsLookup;
        #endregion

        #region properties

        public static DALRINOR.Roadsoft.Shared.PCL.NFCLookup NFCLookup
        {
            [DebuggerStepThrough]
            get { return _NFCLookup ?? (_NFCLookup = new DALRINOR.Roadsoft.Shared.PCL.NFCLookup()); }
        }

        /// <summary>
        /// The first read builds a PriorityLookup from its zlkWO_Priority query and the OM
        /// connection provider. Later reads return that same object.
        /// </summary>
        public static PriorityLookup PriorityLookup
        {
            [DebuggerStepThrough]
            get { return _PriorityLookup ?? (_PriorityLookup = new PriorityLookup()); }
        }

        public static DALRINOR.Roadsoft.Shared.PCL.RuralUrbanDesignationLookup RuralUrbanDesignationLookup
        {
            [DebuggerStepThrough]
            get { return _RuralUrbanDesignationLookup ?? (_RuralUrbanDesignationLookup = new DALRINOR.Roadsoft.Shared.PCL.RuralUrbanDesignationLookup()); }
        }

        public static StatusLookup StatusLookup
        {
            [DebuggerStepThrough]
            get { return _StatusLookup ?? (_StatusLookup = new StatusLookup()); }
        }

        public static VolumeUnitsLookup VolumeUnitsLookup
        {
            [DebuggerStepThrough]
            get { return _VolumeUnitsLookup ?? (_VolumeUnitsLookup = new VolumeUnitsLookup()); }
        }

        #endregion

        #region methods

        /// <summary>
        /// Skipping the null fields avoids building a lookup just to refresh it. A lookup read
        /// later is still built then by its getter.
        /// </summary>
        public static void RefreshLookups()
        {
            if (_PriorityLookup != null)
            {
                // Refresh runs on the existing instance rather than replacing it, so references
                // that callers already hold point to the refreshed object.
                _PriorityLookup.Refresh();
            }

            if (_StatusLookup != null)
            {
                _StatusLookup.Refresh();
            }

            if (_VolumeUnitsLookup != null)
            {
                _VolumeUnitsLookup.Refresh();
            }

            if (_NFCLookup != null)
            {
                _NFCLookup.Refresh();
            }

            if (_RuralUrbanDesignationLookup != null)
            {
                _RuralUrbanDesignationLookup.Refresh();
            }
        }

        #endregion
    }
}
