using System;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Driveway.OM
{
    /// <summary>
    /// Holds one lazily created instance of each driveway lookup; each is loaded on first access
    /// and kept until refreshed, from the module's zlkDW_ tables.
    /// </summary>
    public class Lookups : ILookupManager
    {
        private static ILookupManager _Instance;
        private static DefaultLookup<DriveTypeLookupValue> _DriveTypeLookup;
        private static DefaultLookup<DrivewaySurfaceTypeLookupValue> _DrivewaySurfaceTypeLookup;
        private static DefaultLookup<CulvertTypeLookupValue> _CulvertTypeLookup;
        private static DefaultLookup<EndStructureLookupValue> _EndStructureLookup;

        /// <summary>The table of the drive types.</summary>
        public static string DriveTypeTable { get { return "zlkDW_DriveType"; } } // name chosen: as zlkDW_SurfaceType

        /// <summary>The table of the driveway culvert types.</summary>
        public static string CulvertTypeTable { get { return "zlkDW_CulvertType"; } } // name chosen: as zlkDW_SurfaceType

        /// <summary>The table of the driveway culvert end structures.</summary>
        public static string EndStructureTable { get { return "zlkDW_EndStructure"; } } // name chosen: as zlkDW_SurfaceType (and the culverts' zlkCULV_EndStructure)

        public static DefaultLookup<DriveTypeLookupValue> DriveTypeLookup
        { [DebuggerStepThrough] get { return _DriveTypeLookup ?? (_DriveTypeLookup = new DefaultLookup<DriveTypeLookupValue>(DriveTypeTable, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<DrivewaySurfaceTypeLookupValue> DrivewaySurfaceTypeLookup
        { [DebuggerStepThrough] get { return _DrivewaySurfaceTypeLookup ?? (_DrivewaySurfaceTypeLookup = new DefaultLookup<DrivewaySurfaceTypeLookupValue>(DrivewaySurfaceTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<CulvertTypeLookupValue> CulvertTypeLookup
        { [DebuggerStepThrough] get { return _CulvertTypeLookup ?? (_CulvertTypeLookup = new DefaultLookup<CulvertTypeLookupValue>(CulvertTypeTable, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<EndStructureLookupValue> EndStructureLookup
        { [DebuggerStepThrough] get { return _EndStructureLookup ?? (_EndStructureLookup = new DefaultLookup<EndStructureLookupValue>(EndStructureTable, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static ILookupManager Instance()
        {
            return _Instance ?? (_Instance = new Lookups());
        }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.Driveway; } }

        public String Name { get { return "Driveway"; } }

        public Object[] FindValuesByType(Type type)
        {
            if (type == typeof(DriveTypeLookupValue))
                return DriveTypeLookup.ToArray();
            else if (type == typeof(DrivewaySurfaceTypeLookupValue))
                return DrivewaySurfaceTypeLookup.ToArray();
            else if (type == typeof(CulvertTypeLookupValue))
                return CulvertTypeLookup.ToArray();
            else if (type == typeof(EndStructureLookupValue))
                return EndStructureLookup.ToArray();
            else throw new NotImplementedException();
        }

        /// <summary>
        /// Refreshes only the lookups already loaded.
        /// </summary>
        public static void RefreshLookups()
        {
            if (_DriveTypeLookup != null)
                _DriveTypeLookup.Refresh();
            if (_DrivewaySurfaceTypeLookup != null)
                _DrivewaySurfaceTypeLookup.Refresh();
            if (_CulvertTypeLookup != null)
                _CulvertTypeLookup.Refresh();
            if (_EndStructureLookup != null)
                _EndStructureLookup.Refresh();
        }
    }
}
