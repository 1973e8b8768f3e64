using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>Maintenance activity (zlkSIGN_WorkType).</summary>
    public class WorkTypeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkSIGN_WorkType";

        public WorkTypeLookupValue() { }

        public WorkTypeLookupValue(int id, string description) : base(id, description) { }

        public override IEnhancedLookup Lookup { get { return Lookups.WorkTypeLookup; } }

        public override string Table { get { return TABLE; } }
    }

    /// <summary>Reason of a maintenance activity (zlkSIGN_WorkReason).</summary>
    public class WorkReasonLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkSIGN_WorkReason";

        public WorkReasonLookupValue() { }

        public WorkReasonLookupValue(int id, string description) : base(id, description) { }

        public override IEnhancedLookup Lookup { get { return Lookups.WorkReasonLookup; } }

        public override string Table { get { return TABLE; } }
    }

    /// <summary>ASTM sheeting type (SIGN_RetroType, keyed by ID).</summary>
    [Table("SIGN_RetroType")]
    public class RetroTypeLookupValue : LookupValue
    {
        public RetroTypeLookupValue() { }

        public RetroTypeLookupValue(int id, string description) : base(id, description) { }
    }

    /// <summary>
    /// A value of one of the sign and support material and type lists (substrate, background and
    /// legend material, support type and material, base type, locale type), each list read from a
    /// zlkSIGN_ table of its own like the work type and reason lists.
    /// </summary>
    public class SignMaterialLookupValue : DefaultLookupValue
    {
        public SignMaterialLookupValue() { }

        public SignMaterialLookupValue(int id, string description) : base(id, description) { }
    }

    /// <summary>Substrate material of a sign (zlkSIGN_SubstrateMaterial).</summary>
    public class SubstrateMaterialLookupValue : SignMaterialLookupValue
    {
        public const string TABLE = "zlkSIGN_SubstrateMaterial"; // name chosen: no file names this table; zlkSIGN_ and the list's name, as the work type and reason tables

        public SubstrateMaterialLookupValue() { }

        public SubstrateMaterialLookupValue(int id, string description) : base(id, description) { }

        public override IEnhancedLookup Lookup { get { return Lookups.SubstrateMaterialLookup; } }

        public override string Table { get { return TABLE; } }
    }

    /// <summary>Background material of a sign (zlkSIGN_BackgroundMaterial).</summary>
    public class BackgroundMaterialLookupValue : SignMaterialLookupValue
    {
        public const string TABLE = "zlkSIGN_BackgroundMaterial"; // name chosen: no file names this table; zlkSIGN_ and the list's name, as the work type and reason tables

        public BackgroundMaterialLookupValue() { }

        public BackgroundMaterialLookupValue(int id, string description) : base(id, description) { }

        public override IEnhancedLookup Lookup { get { return Lookups.BackgroundMaterialLookup; } }

        public override string Table { get { return TABLE; } }
    }

    /// <summary>Legend material of a sign (zlkSIGN_LegendMaterial).</summary>
    public class LegendMaterialLookupValue : SignMaterialLookupValue
    {
        public const string TABLE = "zlkSIGN_LegendMaterial"; // name chosen: no file names this table; zlkSIGN_ and the list's name, as the work type and reason tables

        public LegendMaterialLookupValue() { }

        public LegendMaterialLookupValue(int id, string description) : base(id, description) { }

        public override IEnhancedLookup Lookup { get { return Lookups.LegendMaterialLookup; } }

        public override string Table { get { return TABLE; } }
    }

    /// <summary>Type of a support (zlkSIGN_SupportType).</summary>
    public class SupportTypeLookupValue : SignMaterialLookupValue
    {
        public const string TABLE = "zlkSIGN_SupportType"; // name chosen: no file names this table; zlkSIGN_ and the list's name, as the work type and reason tables

        public SupportTypeLookupValue() { }

        public SupportTypeLookupValue(int id, string description) : base(id, description) { }

        public override IEnhancedLookup Lookup { get { return Lookups.SupportTypeLookup; } }

        public override string Table { get { return TABLE; } }
    }

    /// <summary>Material of a support (zlkSIGN_SupportMaterial).</summary>
    public class SupportMaterialLookupValue : SignMaterialLookupValue
    {
        public const string TABLE = "zlkSIGN_SupportMaterial"; // name chosen: no file names this table; zlkSIGN_ and the list's name, as the work type and reason tables

        public SupportMaterialLookupValue() { }

        public SupportMaterialLookupValue(int id, string description) : base(id, description) { }

        public override IEnhancedLookup Lookup { get { return Lookups.SupportMaterialLookup; } }

        public override string Table { get { return TABLE; } }
    }

    /// <summary>How a support is secured at ground level (zlkSIGN_BaseType).</summary>
    public class BaseTypeLookupValue : SignMaterialLookupValue
    {
        public const string TABLE = "zlkSIGN_BaseType"; // name chosen: no file names this table; zlkSIGN_ and the list's name, as the work type and reason tables

        public BaseTypeLookupValue() { }

        public BaseTypeLookupValue(int id, string description) : base(id, description) { }

        public override IEnhancedLookup Lookup { get { return Lookups.BaseTypeLookup; } }

        public override string Table { get { return TABLE; } }
    }

    /// <summary>Where a support is situated (zlkSIGN_LocaleType).</summary>
    public class LocaleTypeLookupValue : SignMaterialLookupValue
    {
        public const string TABLE = "zlkSIGN_LocaleType"; // name chosen: no file names this table; zlkSIGN_ and the list's name, as the work type and reason tables

        public LocaleTypeLookupValue() { }

        public LocaleTypeLookupValue(int id, string description) : base(id, description) { }

        public override IEnhancedLookup Lookup { get { return Lookups.LocaleTypeLookup; } }

        public override string Table { get { return TABLE; } }
    }

    /// <summary>
    /// The sign module's lookups, each read on first access and kept until refreshed. The
    /// maintenance activity and reason lists are zlkSIGN_WorkType and zlkSIGN_WorkReason, the
    /// sheeting types SIGN_RetroType, the material and support type lists the zlkSIGN_ table of
    /// each list's value type.
    /// </summary>
    public class Lookups : ILookupManager
    {
        private static Lookups _Instance;
        private static DefaultLookup<WorkTypeLookupValue> _WorkTypeLookup;
        private static DefaultLookup<WorkReasonLookupValue> _WorkReasonLookup;
        private static Lookup<RetroTypeLookupValue> _RetroTypeLookup;
        private static DefaultLookup<SubstrateMaterialLookupValue> _SubstrateMaterialLookup;
        private static DefaultLookup<BackgroundMaterialLookupValue> _BackgroundMaterialLookup;
        private static DefaultLookup<LegendMaterialLookupValue> _LegendMaterialLookup;
        private static DefaultLookup<SupportTypeLookupValue> _SupportTypeLookup;
        private static DefaultLookup<SupportMaterialLookupValue> _SupportMaterialLookup;
        private static DefaultLookup<BaseTypeLookupValue> _BaseTypeLookup;
        private static DefaultLookup<LocaleTypeLookupValue> _LocaleTypeLookup;

        public static DefaultLookup<WorkTypeLookupValue> WorkTypeLookup
        {
            get { return _WorkTypeLookup ?? (_WorkTypeLookup = new DefaultLookup<WorkTypeLookupValue>(WorkTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static DefaultLookup<WorkReasonLookupValue> WorkReasonLookup
        {
            get { return _WorkReasonLookup ?? (_WorkReasonLookup = new DefaultLookup<WorkReasonLookupValue>(WorkReasonLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static Lookup<RetroTypeLookupValue> RetroTypeLookup
        {
            get { return _RetroTypeLookup ?? (_RetroTypeLookup = new Lookup<RetroTypeLookupValue>(DAL.ConnectionProvider)); }
        }

        public static DefaultLookup<SubstrateMaterialLookupValue> SubstrateMaterialLookup
        {
            get { return _SubstrateMaterialLookup ?? (_SubstrateMaterialLookup = new DefaultLookup<SubstrateMaterialLookupValue>(SubstrateMaterialLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static DefaultLookup<BackgroundMaterialLookupValue> BackgroundMaterialLookup
        {
            get { return _BackgroundMaterialLookup ?? (_BackgroundMaterialLookup = new DefaultLookup<BackgroundMaterialLookupValue>(BackgroundMaterialLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static DefaultLookup<LegendMaterialLookupValue> LegendMaterialLookup
        {
            get { return _LegendMaterialLookup ?? (_LegendMaterialLookup = new DefaultLookup<LegendMaterialLookupValue>(LegendMaterialLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static DefaultLookup<SupportTypeLookupValue> SupportTypeLookup
        {
            get { return _SupportTypeLookup ?? (_SupportTypeLookup = new DefaultLookup<SupportTypeLookupValue>(SupportTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static DefaultLookup<SupportMaterialLookupValue> SupportMaterialLookup
        {
            get { return _SupportMaterialLookup ?? (_SupportMaterialLookup = new DefaultLookup<SupportMaterialLookupValue>(SupportMaterialLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static DefaultLookup<BaseTypeLookupValue> BaseTypeLookup
        {
            get { return _BaseTypeLookup ?? (_BaseTypeLookup = new DefaultLookup<BaseTypeLookupValue>(BaseTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static DefaultLookup<LocaleTypeLookupValue> LocaleTypeLookup
        {
            get { return _LocaleTypeLookup ?? (_LocaleTypeLookup = new DefaultLookup<LocaleTypeLookupValue>(LocaleTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static Lookups Instance()
        {
            return _Instance ?? (_Instance = new Lookups());
        }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.Sign; } }

        public string Name { get { return "Sign"; } }

        public object[] FindValuesByType(Type type)
        {
            if (type == typeof(WorkTypeLookupValue))
                return WorkTypeLookup.ToArray();
            else if (type == typeof(WorkReasonLookupValue))
                return WorkReasonLookup.ToArray();
            else if (type == typeof(RetroTypeLookupValue))
                return RetroTypeLookup.ToArray();
            else if (type == typeof(SubstrateMaterialLookupValue))
                return SubstrateMaterialLookup.ToArray();
            else if (type == typeof(BackgroundMaterialLookupValue))
                return BackgroundMaterialLookup.ToArray();
            else if (type == typeof(LegendMaterialLookupValue))
                return LegendMaterialLookup.ToArray();
            else if (type == typeof(SupportTypeLookupValue))
                return SupportTypeLookup.ToArray();
            else if (type == typeof(SupportMaterialLookupValue))
                return SupportMaterialLookup.ToArray();
            else if (type == typeof(BaseTypeLookupValue))
                return BaseTypeLookup.ToArray();
            else if (type == typeof(LocaleTypeLookupValue))
                return LocaleTypeLookup.ToArray();
            else throw new NotImplementedException();
        }

        /// <summary>
        /// Refreshes only the lookups already loaded.
        /// </summary>
        public static void RefreshLookups()
        {
            if (_WorkTypeLookup != null)
                _WorkTypeLookup.Refresh();
            if (_WorkReasonLookup != null)
                _WorkReasonLookup.Refresh();
            if (_RetroTypeLookup != null)
                _RetroTypeLookup.Refresh();
            if (_SubstrateMaterialLookup != null)
                _SubstrateMaterialLookup.Refresh();
            if (_BackgroundMaterialLookup != null)
                _BackgroundMaterialLookup.Refresh();
            if (_LegendMaterialLookup != null)
                _LegendMaterialLookup.Refresh();
            if (_SupportTypeLookup != null)
                _SupportTypeLookup.Refresh();
            if (_SupportMaterialLookup != null)
                _SupportMaterialLookup.Refresh();
            if (_BaseTypeLookup != null)
                _BaseTypeLookup.Refresh();
            if (_LocaleTypeLookup != null)
                _LocaleTypeLookup.Refresh();
        }
    }
}
