using System;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Holds one lazily created instance of each traffic signal lookup; each is loaded on first
    /// access and kept until refreshed.
    /// </summary>
    public class Lookups : ILookupManager
    {
        private static ILookupManager _Instance;
        private static DefaultLookup<ActivityLookupValue> _ActivityLookup;
        private static DefaultLookup<DirFacesLookupValue> _DirFacesLookup;
        private static DefaultLookup<LightStyleLookupValue> _LightStyleLookup;
        private static DefaultLookup<ManufacturerLookupValue> _ManufacturerLookup;
        private static DefaultLookup<UtilityCoLookupValue> _UtilityCoLookup;

        public static DefaultLookup<ActivityLookupValue> ActivityLookup
        { [DebuggerStepThrough] get { return _ActivityLookup ?? (_ActivityLookup = new DefaultLookup<ActivityLookupValue>(ActivityLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<DirFacesLookupValue> DirFacesLookup
        { [DebuggerStepThrough] get { return _DirFacesLookup ?? (_DirFacesLookup = new DefaultLookup<DirFacesLookupValue>(DirFacesLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<LightStyleLookupValue> LightStyleLookup
        { [DebuggerStepThrough] get { return _LightStyleLookup ?? (_LightStyleLookup = new DefaultLookup<LightStyleLookupValue>(LightStyleLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<ManufacturerLookupValue> ManufacturerLookup
        { [DebuggerStepThrough] get { return _ManufacturerLookup ?? (_ManufacturerLookup = new DefaultLookup<ManufacturerLookupValue>(ManufacturerLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<UtilityCoLookupValue> UtilityCoLookup
        { [DebuggerStepThrough] get { return _UtilityCoLookup ?? (_UtilityCoLookup = new DefaultLookup<UtilityCoLookupValue>(UtilityCoLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static ILookupManager Instance()
        {
            return _Instance ?? (_Instance = new Lookups());
        }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.TrafficSignal; } }

        public String Name { get { return "Traffic Signal"; } }

        public Object[] FindValuesByType(Type type)
        {
            if (type == typeof(ActivityLookupValue))
                return ActivityLookup.ToArray();
            else if (type == typeof(DirFacesLookupValue))
                return DirFacesLookup.ToArray();
            else if (type == typeof(LightStyleLookupValue))
                return LightStyleLookup.ToArray();
            else if (type == typeof(ManufacturerLookupValue))
                return ManufacturerLookup.ToArray();
            else if (type == typeof(UtilityCoLookupValue))
                return UtilityCoLookup.ToArray();
            else throw new NotImplementedException();
        }

        /// <summary>
        /// Refreshes only the lookups already loaded.
        /// </summary>
        public static void RefreshLookups()
        {
            if (_ActivityLookup != null)
                _ActivityLookup.Refresh();
            if (_DirFacesLookup != null)
                _DirFacesLookup.Refresh();
            if (_LightStyleLookup != null)
                _LightStyleLookup.Refresh();
            if (_ManufacturerLookup != null)
                _ManufacturerLookup.Refresh();
            if (_UtilityCoLookup != null)
                _UtilityCoLookup.Refresh();
        }
    }
}
