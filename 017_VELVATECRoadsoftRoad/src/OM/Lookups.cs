using System;
using System.Diagnostics;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// Holds one lazily created instance of each road lookup; each is loaded on first access and then
    /// kept until refreshed. The tables are those that the module's SQL and the core's lookup editor
    /// (LookupManager) name; where no file names a lookup's table, its name follows its neighbours' and is marked as chosen.
    /// </summary>
    public partial class Lookups : ILookupManager
    {
        private static ILookupManager _Instance;
        private static DefaultLookup<ACTypeLookupValue> _ACTypeLookup;

        /// <summary>The pavement (asphalt) type values (ROAD_zlk_ACType).</summary>
        public static DefaultLookup<ACTypeLookupValue> ACTypeLookup
        { [DebuggerStepThrough] get { return _ACTypeLookup ?? (_ACTypeLookup = new DefaultLookup<ACTypeLookupValue>(ACTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<BaseMaterialLookupValue> _BaseMaterialLookup;

        /// <summary>The base material values (ROAD_zlk_BaseMatl).</summary>
        public static DefaultLookup<BaseMaterialLookupValue> BaseMaterialLookup
        { [DebuggerStepThrough] get { return _BaseMaterialLookup ?? (_BaseMaterialLookup = new DefaultLookup<BaseMaterialLookupValue>(BaseMaterialLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<BaseTreatmentLookupValue> _BaseTreatmentLookup;

        /// <summary>The base treatment values (ROAD_zlk_BaseTreat).</summary>
        public static DefaultLookup<BaseTreatmentLookupValue> BaseTreatmentLookup
        { [DebuggerStepThrough] get { return _BaseTreatmentLookup ?? (_BaseTreatmentLookup = new DefaultLookup<BaseTreatmentLookupValue>(BaseTreatmentLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<SubBaseMaterialLookupValue> _SubBaseMaterialLookup;

        /// <summary>The subbase material values (ROAD_zlk_SubbaseMatl).</summary>
        public static DefaultLookup<SubBaseMaterialLookupValue> SubBaseMaterialLookup
        { [DebuggerStepThrough] get { return _SubBaseMaterialLookup ?? (_SubBaseMaterialLookup = new DefaultLookup<SubBaseMaterialLookupValue>(SubBaseMaterialLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<SubBaseTreatmentLookupValue> _SubBaseTreatmentLookup;

        /// <summary>The subbase treatment values (ROAD_zlk_SubbaseTreat).</summary>
        public static DefaultLookup<SubBaseTreatmentLookupValue> SubBaseTreatmentLookup
        { [DebuggerStepThrough] get { return _SubBaseTreatmentLookup ?? (_SubBaseTreatmentLookup = new DefaultLookup<SubBaseTreatmentLookupValue>(SubBaseTreatmentLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<SubgradeTreatmentLookupValue> _SubgradeTreatmentLookup;

        /// <summary>The subgrade treatment values (ROAD_zlk_SubgrdTreat).</summary>
        public static DefaultLookup<SubgradeTreatmentLookupValue> SubgradeTreatmentLookup
        { [DebuggerStepThrough] get { return _SubgradeTreatmentLookup ?? (_SubgradeTreatmentLookup = new DefaultLookup<SubgradeTreatmentLookupValue>(SubgradeTreatmentLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<SubgradeSoilSystemLookupValue> _SubgradeSoilSystemLookup;

        /// <summary>The subgrade soil system values (ROAD_zlk_SubgrdSoilSys).</summary>
        public static DefaultLookup<SubgradeSoilSystemLookupValue> SubgradeSoilSystemLookup
        { [DebuggerStepThrough] get { return _SubgradeSoilSystemLookup ?? (_SubgradeSoilSystemLookup = new DefaultLookup<SubgradeSoilSystemLookupValue>(SubgradeSoilSystemLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<SurfaceSpecificationLookupValue> _SurfaceSpecificationLookup;

        /// <summary>The surface specification values (ROAD_zlk_SurfSpec).</summary>
        public static DefaultLookup<SurfaceSpecificationLookupValue> SurfaceSpecificationLookup
        { [DebuggerStepThrough] get { return _SurfaceSpecificationLookup ?? (_SurfaceSpecificationLookup = new DefaultLookup<SurfaceSpecificationLookupValue>(SurfaceSpecificationLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<ShoulderTypeLookupValue> _ShoulderTypeLookup;

        /// <summary>The shoulder type values (zlkROAD_ShoulderType).</summary>
        public static DefaultLookup<ShoulderTypeLookupValue> ShoulderTypeLookup
        { [DebuggerStepThrough] get { return _ShoulderTypeLookup ?? (_ShoulderTypeLookup = new DefaultLookup<ShoulderTypeLookupValue>(ShoulderTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<Generic1LookupValue> _Generic1Lookup;

        /// <summary>The first user-defined inventory field values (zlkROAD_InvGeneric1).</summary>
        public static DefaultLookup<Generic1LookupValue> Generic1Lookup
        { [DebuggerStepThrough] get { return _Generic1Lookup ?? (_Generic1Lookup = new DefaultLookup<Generic1LookupValue>(Generic1LookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<Generic2LookupValue> _Generic2Lookup;

        /// <summary>The second user-defined inventory field values (zlkROAD_InvGeneric2).</summary>
        public static DefaultLookup<Generic2LookupValue> Generic2Lookup
        { [DebuggerStepThrough] get { return _Generic2Lookup ?? (_Generic2Lookup = new DefaultLookup<Generic2LookupValue>(Generic2LookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<Generic3LookupValue> _Generic3Lookup;

        /// <summary>The third user-defined inventory field values (zlkROAD_InvGeneric3).</summary>
        public static DefaultLookup<Generic3LookupValue> Generic3Lookup
        { [DebuggerStepThrough] get { return _Generic3Lookup ?? (_Generic3Lookup = new DefaultLookup<Generic3LookupValue>(Generic3LookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<Generic4LookupValue> _Generic4Lookup;

        /// <summary>The fourth user-defined inventory field values (zlkROAD_InvGeneric4).</summary>
        public static DefaultLookup<Generic4LookupValue> Generic4Lookup
        { [DebuggerStepThrough] get { return _Generic4Lookup ?? (_Generic4Lookup = new DefaultLookup<Generic4LookupValue>(Generic4LookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<LegalSystemLookupValue> _LegalSystemLookup;

        /// <summary>The legal system (Act 51) values (zlkROAD_Act51).</summary>
        public static DefaultLookup<LegalSystemLookupValue> LegalSystemLookup
        { [DebuggerStepThrough] get { return _LegalSystemLookup ?? (_LegalSystemLookup = new DefaultLookup<LegalSystemLookupValue>(LegalSystemLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<NHSLookupValue> _NHSLookup;

        /// <summary>The national highway system values (zlkFW_NHS).</summary>
        public static DefaultLookup<NHSLookupValue> NHSLookup
        { [DebuggerStepThrough] get { return _NHSLookup ?? (_NHSLookup = new DefaultLookup<NHSLookupValue>(NHSLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<RestrictionTypeLookupValue> _RestrictionTypeLookup;

        /// <summary>The restriction type values (zlkROAD_RestrictType).</summary>
        public static DefaultLookup<RestrictionTypeLookupValue> RestrictionTypeLookup
        { [DebuggerStepThrough] get { return _RestrictionTypeLookup ?? (_RestrictionTypeLookup = new DefaultLookup<RestrictionTypeLookupValue>(RestrictionTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<CurbGutterTypeLookupValue> _CurbGutterTypeLookup;

        /// <summary>The curb and gutter type values (zlkROAD_CurbType).</summary>
        public static DefaultLookup<CurbGutterTypeLookupValue> CurbGutterTypeLookup
        { [DebuggerStepThrough] get { return _CurbGutterTypeLookup ?? (_CurbGutterTypeLookup = new DefaultLookup<CurbGutterTypeLookupValue>(CurbGutterTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<CurbGutterRevealLookupValue> _CurbGutterRevealLookup;

        /// <summary>The curb and gutter reveal values (zlkROAD_CurbReveal).</summary>
        public static DefaultLookup<CurbGutterRevealLookupValue> CurbGutterRevealLookup
        { [DebuggerStepThrough] get { return _CurbGutterRevealLookup ?? (_CurbGutterRevealLookup = new DefaultLookup<CurbGutterRevealLookupValue>(CurbGutterRevealLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        private static DefaultLookup<CurbGutterConfigurationLookupValue> _CurbGutterConfigurationLookup;

        /// <summary>The curb and gutter configuration values (zlkROAD_CurbConfiguration).</summary>
        public static DefaultLookup<CurbGutterConfigurationLookupValue> CurbGutterConfigurationLookup
        { [DebuggerStepThrough] get { return _CurbGutterConfigurationLookup ?? (_CurbGutterConfigurationLookup = new DefaultLookup<CurbGutterConfigurationLookupValue>(CurbGutterConfigurationLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }
        /// <summary>The national function classes: the shared lookup.</summary>
        public static NFCLookup NFCLookup
        { [DebuggerStepThrough] get { return VELVATEC.Roadsoft.Shared.SharedLookups.NFCLookup; } }

        private static CityTownshipOwnershipLookup _CityTownshipOwnershipLookup;
        private static CityTownshipLookup _CityTownshipLookup;

        /// <summary>The road owners (zlkROAD_Ownership).</summary>
        public static CityTownshipOwnershipLookup CityTownshipOwnershipLookup
        { [DebuggerStepThrough] get { return _CityTownshipOwnershipLookup ?? (_CityTownshipOwnershipLookup = new CityTownshipOwnershipLookup()); } }

        /// <summary>The cities and townships (zlkFW_FIPS).</summary>
        public static CityTownshipLookup CityTownshipLookup
        { [DebuggerStepThrough] get { return _CityTownshipLookup ?? (_CityTownshipLookup = new CityTownshipLookup()); } }

        private static SurfaceTypeLookup _SurfaceTypeLookup;

        /// <summary>The surface types (zlkROAD_SurfaceType).</summary>
        public static SurfaceTypeLookup SurfaceTypeLookup
        { [DebuggerStepThrough] get { return _SurfaceTypeLookup ?? (_SurfaceTypeLookup = new SurfaceTypeLookup()); } }

        private static SurfaceSubTypeLookup _SurfaceSubTypeLookup;

        /// <summary>The surface subtypes (ROAD_zlk_SurfaceSubType).</summary>
        public static SurfaceSubTypeLookup SurfaceSubTypeLookup
        { [DebuggerStepThrough] get { return _SurfaceSubTypeLookup ?? (_SurfaceSubTypeLookup = new SurfaceSubTypeLookup()); } }

        /// <summary>Created on first read; no locking, as in the other modules' lookups.</summary>
        public static ILookupManager Instance
        { get { return _Instance ?? (_Instance = new Lookups()); } }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.Road; } }

        public String Name { get { return "Road"; } }

        /// <summary>The values of the lookup whose value type is given; other types are not handled.</summary>
        public Object[] FindValuesByType(Type type)
        {
            if (type == typeof(ACTypeLookupValue))
                return ACTypeLookup.ToArray();
            else if (type == typeof(BaseMaterialLookupValue))
                return BaseMaterialLookup.ToArray();
            else if (type == typeof(BaseTreatmentLookupValue))
                return BaseTreatmentLookup.ToArray();
            else if (type == typeof(SubBaseMaterialLookupValue))
                return SubBaseMaterialLookup.ToArray();
            else if (type == typeof(SubBaseTreatmentLookupValue))
                return SubBaseTreatmentLookup.ToArray();
            else if (type == typeof(SubgradeTreatmentLookupValue))
                return SubgradeTreatmentLookup.ToArray();
            else if (type == typeof(SubgradeSoilSystemLookupValue))
                return SubgradeSoilSystemLookup.ToArray();
            else if (type == typeof(SurfaceSpecificationLookupValue))
                return SurfaceSpecificationLookup.ToArray();
            else if (type == typeof(ShoulderTypeLookupValue))
                return ShoulderTypeLookup.ToArray();
            else if (type == typeof(Generic1LookupValue))
                return Generic1Lookup.ToArray();
            else if (type == typeof(Generic2LookupValue))
                return Generic2Lookup.ToArray();
            else if (type == typeof(Generic3LookupValue))
                return Generic3Lookup.ToArray();
            else if (type == typeof(Generic4LookupValue))
                return Generic4Lookup.ToArray();
            else if (type == typeof(LegalSystemLookupValue))
                return LegalSystemLookup.ToArray();
            else throw new NotImplementedException();
        }

        /// <summary>Refreshes only the lookups that have already been loaded.</summary>
        public static void RefreshLookups()
        {
            _ACTypeLookup?.Refresh();
            _SurfaceSubTypeLookup?.Refresh();
            _SurfaceTypeLookup?.Refresh();
            _CityTownshipOwnershipLookup?.Refresh();
            _CityTownshipLookup?.Refresh();
            _BaseMaterialLookup?.Refresh();
            _BaseTreatmentLookup?.Refresh();
            _SubBaseMaterialLookup?.Refresh();
            _SubBaseTreatmentLookup?.Refresh();
            _SubgradeTreatmentLookup?.Refresh();
            _SubgradeSoilSystemLookup?.Refresh();
            _SurfaceSpecificationLookup?.Refresh();
            _ShoulderTypeLookup?.Refresh();
            _Generic1Lookup?.Refresh();
            _Generic2Lookup?.Refresh();
            _Generic3Lookup?.Refresh();
            _Generic4Lookup?.Refresh();
            _LegalSystemLookup?.Refresh();
            _NHSLookup?.Refresh();
            _RestrictionTypeLookup?.Refresh();
            _CurbGutterTypeLookup?.Refresh();
            _CurbGutterRevealLookup?.Refresh();
            _CurbGutterConfigurationLookup?.Refresh();
            _IRRClassLookup?.Refresh();
            _IRRCodeLookup?.Refresh();
            _RatingPurposeLookup?.Refresh();
        }
    }

    /// <summary>One pavement (asphalt) type value of ROAD_zlk_ACType.</summary>
    public class ACTypeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_ACType";

        public ACTypeLookupValue() { }
        public ACTypeLookupValue(int id, string desc) : base(id, desc) { }
        public ACTypeLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One base material value of ROAD_zlk_BaseMatl.</summary>
    public partial class BaseMaterialLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_BaseMatl";

        public BaseMaterialLookupValue() { }
        public BaseMaterialLookupValue(int id, string desc) : base(id, desc) { }
        public BaseMaterialLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One base treatment value of ROAD_zlk_BaseTreat.</summary>
    public class BaseTreatmentLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_BaseTreat";

        public BaseTreatmentLookupValue() { }
        public BaseTreatmentLookupValue(int id, string desc) : base(id, desc) { }
        public BaseTreatmentLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One subbase material value of ROAD_zlk_SubbaseMatl.</summary>
    public partial class SubBaseMaterialLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_SubbaseMatl";

        public SubBaseMaterialLookupValue() { }
        public SubBaseMaterialLookupValue(int id, string desc) : base(id, desc) { }
        public SubBaseMaterialLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One subbase treatment value of ROAD_zlk_SubbaseTreat.</summary>
    public class SubBaseTreatmentLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_SubbaseTreat";

        public SubBaseTreatmentLookupValue() { }
        public SubBaseTreatmentLookupValue(int id, string desc) : base(id, desc) { }
        public SubBaseTreatmentLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One subgrade treatment value of ROAD_zlk_SubgrdTreat.</summary>
    public class SubgradeTreatmentLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_SubgrdTreat";

        public SubgradeTreatmentLookupValue() { }
        public SubgradeTreatmentLookupValue(int id, string desc) : base(id, desc) { }
        public SubgradeTreatmentLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One subgrade soil system value of ROAD_zlk_SubgrdSoilSys.</summary>
    public partial class SubgradeSoilSystemLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_SubgrdSoilSys";

        public SubgradeSoilSystemLookupValue() { }
        public SubgradeSoilSystemLookupValue(int id, string desc) : base(id, desc) { }
        public SubgradeSoilSystemLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One surface specification value of ROAD_zlk_SurfSpec.</summary>
    public class SurfaceSpecificationLookupValue : DefaultLookupValue
    {
        public const string TABLE = "ROAD_zlk_SurfSpec";

        public SurfaceSpecificationLookupValue() { }
        public SurfaceSpecificationLookupValue(int id, string desc) : base(id, desc) { }
        public SurfaceSpecificationLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One shoulder type value of zlkROAD_ShoulderType.</summary>
    public class ShoulderTypeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_ShoulderType";

        public ShoulderTypeLookupValue() { }
        public ShoulderTypeLookupValue(int id, string desc) : base(id, desc) { }
        public ShoulderTypeLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One first user-defined inventory field value of zlkROAD_InvGeneric1.</summary>
    public class Generic1LookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_InvGeneric1";

        public Generic1LookupValue() { }
        public Generic1LookupValue(int id, string desc) : base(id, desc) { }
        public Generic1LookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One second user-defined inventory field value of zlkROAD_InvGeneric2.</summary>
    public class Generic2LookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_InvGeneric2";

        public Generic2LookupValue() { }
        public Generic2LookupValue(int id, string desc) : base(id, desc) { }
        public Generic2LookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One third user-defined inventory field value of zlkROAD_InvGeneric3.</summary>
    public class Generic3LookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_InvGeneric3";

        public Generic3LookupValue() { }
        public Generic3LookupValue(int id, string desc) : base(id, desc) { }
        public Generic3LookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One fourth user-defined inventory field value of zlkROAD_InvGeneric4.</summary>
    public class Generic4LookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_InvGeneric4";

        public Generic4LookupValue() { }
        public Generic4LookupValue(int id, string desc) : base(id, desc) { }
        public Generic4LookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One legal system (Act 51) value of zlkROAD_Act51.</summary>
    public class LegalSystemLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_Act51";

        public LegalSystemLookupValue() { }
        public LegalSystemLookupValue(int id, string desc) : base(id, desc) { }
        public LegalSystemLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One national highway system value of zlkFW_NHS (the framework table that the shared road entity model names).</summary>
    public class NHSLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkFW_NHS";

        public NHSLookupValue() { }
        public NHSLookupValue(int id, string desc) : base(id, desc) { }
        public NHSLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One restriction type value of zlkROAD_RestrictType.</summary>
    public class RestrictionTypeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_RestrictType";   // name chosen: zlkROAD_ and the segment's column RestrictType

        public RestrictionTypeLookupValue() { }
        public RestrictionTypeLookupValue(int id, string desc) : base(id, desc) { }
        public RestrictionTypeLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One curb and gutter type value of zlkROAD_CurbType.</summary>
    public class CurbGutterTypeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_CurbType";   // name chosen: zlkROAD_ and the segment's columns CurbTypeL/R

        public CurbGutterTypeLookupValue() { }
        public CurbGutterTypeLookupValue(int id, string desc) : base(id, desc) { }
        public CurbGutterTypeLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One curb and gutter reveal value of zlkROAD_CurbReveal.</summary>
    public class CurbGutterRevealLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_CurbReveal";   // name chosen: zlkROAD_ and the segment's columns CurbRevealL/R

        public CurbGutterRevealLookupValue() { }
        public CurbGutterRevealLookupValue(int id, string desc) : base(id, desc) { }
        public CurbGutterRevealLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }

    /// <summary>One curb and gutter configuration value of zlkROAD_CurbConfiguration.</summary>
    public class CurbGutterConfigurationLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkROAD_CurbConfiguration";   // name chosen: zlkROAD_ and the segment's columns CurbConfigurationL/R

        public CurbGutterConfigurationLookupValue() { }
        public CurbGutterConfigurationLookupValue(int id, string desc) : base(id, desc) { }
        public CurbGutterConfigurationLookupValue(int id, string abbr, string desc) : base(id, abbr, desc) { }
    }
}
