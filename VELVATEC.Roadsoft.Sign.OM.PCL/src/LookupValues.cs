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
    /// legend material, support type and material, base type, locale type). The tables these are
    /// stored in are lost: their lists raise when read.
    /// </summary>
    public class SignMaterialLookupValue : DefaultLookupValue
    {
        public SignMaterialLookupValue() { }

        public SignMaterialLookupValue(int id, string description) : base(id, description) { }
    }

    /// <summary>
    /// The sign module's lookups, each read on first access and kept until refreshed. The
    /// maintenance activity and reason lists are zlkSIGN_WorkType and zlkSIGN_WorkReason, the
    /// sheeting types SIGN_RetroType; the tables of the material and support type lists are lost,
    /// so reading those lists raises.
    /// </summary>
    public class Lookups : ILookupManager
    {
        private static Lookups _Instance;
        private static DefaultLookup<WorkTypeLookupValue> _WorkTypeLookup;
        private static DefaultLookup<WorkReasonLookupValue> _WorkReasonLookup;
        private static Lookup<RetroTypeLookupValue> _RetroTypeLookup;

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

        public static EnhancedLookup<SignMaterialLookupValue> SubstrateMaterialLookup { get { throw Lost(nameof(SubstrateMaterialLookup)); } }

        public static EnhancedLookup<SignMaterialLookupValue> BackgroundMaterialLookup { get { throw Lost(nameof(BackgroundMaterialLookup)); } }

        public static EnhancedLookup<SignMaterialLookupValue> LegendMaterialLookup { get { throw Lost(nameof(LegendMaterialLookup)); } }

        public static EnhancedLookup<SignMaterialLookupValue> SupportTypeLookup { get { throw Lost(nameof(SupportTypeLookup)); } }

        public static EnhancedLookup<SignMaterialLookupValue> SupportMaterialLookup { get { throw Lost(nameof(SupportMaterialLookup)); } }

        public static EnhancedLookup<SignMaterialLookupValue> BaseTypeLookup { get { throw Lost(nameof(BaseTypeLookup)); } }

        public static EnhancedLookup<SignMaterialLookupValue> LocaleTypeLookup { get { throw Lost(nameof(LocaleTypeLookup)); } }

        private static NotSupportedException Lost(string name)
        {
            return new NotSupportedException("Lookups." + name + ": the table of this sign lookup is lost.");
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
        }
    }
}
