using System;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Shared culvert lookups, each read on first access and reused; RefreshLookups drops them
    /// so the next access reads them again.
    /// </summary>
    public partial class Lookups : ILookupManager
    {
        private static ILookupManager _Instance;

        private static WaterwayLookup _WaterwayLookup;
        private static EndStructureLookup _EndStructureLookup;
        private static MaterialSubtypeLookup _MaterialSubtypeLookup;
        private static ShapeLookup _ShapeLookup;
        private static ActivityLookup _ActivityLookup;
        private static ActivityTypeLookup _ActivityTypeLookup;
        private static WorkAuthorizationLookup _WorkAuthorizationLookup;
        private static CulvertTypeLookup _CulvertTypeLookup;
        private static OwnershipLookup _OwnershipLookup;
        private static DALRINOR.Common.DB.PCL.Lookup<TownshipLookupValue> _TownShipLookup;
        private static DALRINOR.Common.DB.PCL.Lookup<DALRINOR.Common.DB.PCL.LookupValue> _OutletTypeLookup;

        public static WaterwayLookup WaterwayLookup
        {
            get { return _WaterwayLookup ?? (_WaterwayLookup = new WaterwayLookup()); }
        }

        public static EndStructureLookup EndStructureLookup
        {
            get { return _EndStructureLookup ?? (_EndStructureLookup = new EndStructureLookup()); }
        }

        public static MaterialSubtypeLookup MaterialSubtypeLookup
        {
            get { return _MaterialSubtypeLookup ?? (_MaterialSubtypeLookup = new MaterialSubtypeLookup()); }
        }

        public static ShapeLookup ShapeLookup
        {
            get { return _ShapeLookup ?? (_ShapeLookup = new ShapeLookup()); }
        }

        public static ActivityLookup ActivityLookup
        {
            get { return _ActivityLookup ?? (_ActivityLookup = new ActivityLookup()); }
        }

        public static ActivityTypeLookup ActivityTypeLookup
        {
            get { return _ActivityTypeLookup ?? (_ActivityTypeLookup = new ActivityTypeLookup()); }
        }

        public static WorkAuthorizationLookup WorkAuthorizationLookup
        {
            get { return _WorkAuthorizationLookup ?? (_WorkAuthorizationLookup = new WorkAuthorizationLookup()); }
        }

        public static CulvertTypeLookup CulvertTypeLookup
        {
            get { return _CulvertTypeLookup ?? (_CulvertTypeLookup = new CulvertTypeLookup()); }
        }

        public static OwnershipLookup OwnershipLookup
        {
            get { return _OwnershipLookup ?? (_OwnershipLookup = new OwnershipLookup()); }
        }

        /// <summary>
        /// The cities, counties and townships the culvert dashboard offers, read through DAL.OMDAL,
        /// sorted by description. Table chosen: zlkROAD_Ownership, the one the dashboard's own
        /// city/township list reads (CulvertModuleDashboardInfo.GetAllCityTownships).
        /// </summary>
        public static System.Collections.Generic.IEnumerable<TownshipLookupValue> TownShipLookup
        {
            get
            {
                return _TownShipLookup ?? (_TownShipLookup = new DALRINOR.Common.DB.PCL.Lookup<TownshipLookupValue>(
                    "SELECT Code, Description FROM dbo.zlkROAD_Ownership ORDER BY Description", DAL.OMDAL.ConnectionProvider));
            }
        }

        /// <summary>
        /// The outlet types a stream crossing survey offers (CULV_StreamCrossingSurvey.OutletType),
        /// read through DAL.OMDAL, sorted by description.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<DALRINOR.Common.DB.PCL.LookupValue> OutletTypeLookup
        {
            get
            {
                // name chosen: zlkCULV_OutletType, as the module's other code tables (zlkCULV_Shape, zlkCULV_EndStructure)
                return _OutletTypeLookup ?? (_OutletTypeLookup = new DALRINOR.Common.DB.PCL.Lookup<DALRINOR.Common.DB.PCL.LookupValue>(
                    "SELECT Code, Description FROM zlkCULV_OutletType ORDER BY Description", DAL.OMDAL.ConnectionProvider));
            }
        }

        /// <summary>The culvert lookups as the lookup editors of the map reach them.</summary>
        public static ILookupManager Instance()
        {
            return _Instance ?? (_Instance = new Lookups());
        }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.Culvert; } }

        public String Name { get { return "Culvert"; } }

        public Object[] FindValuesByType(Type type)
        {
            if (type == typeof(WaterwayLookupValue))
                return WaterwayLookup.ToArray();
            else if (type == typeof(EndStructureLookupValue))
                return EndStructureLookup.ToArray();
            else if (type == typeof(MaterialSubtypeLookupValue))
                return MaterialSubtypeLookup.ToArray();
            else if (type == typeof(ShapeLookupValue))
                return ShapeLookup.ToArray();
            else if (type == typeof(ActivityLookupValue))
                return ActivityLookup.ToArray();
            else if (type == typeof(ActivityTypeLookupValue))
                return ActivityTypeLookup.ToArray();
            else if (type == typeof(WorkAuthorizationLookupValue))
                return WorkAuthorizationLookup.ToArray();
            else if (type == typeof(CulvertTypeLookupValue))
                return CulvertTypeLookup.ToArray();
            else if (type == typeof(OwnershipLookupValue))
                return OwnershipLookup.ToArray();
            else throw new NotImplementedException();
        }

        public static void RefreshLookups()
        {
            _WaterwayLookup = null;
            _EndStructureLookup = null;
            _MaterialSubtypeLookup = null;
            _ShapeLookup = null;
            _ActivityLookup = null;
            _ActivityTypeLookup = null;
            _WorkAuthorizationLookup = null;
            _CulvertTypeLookup = null;
            _OwnershipLookup = null;
            _TownShipLookup = null;
            _OutletTypeLookup = null;
        }
    }
}
