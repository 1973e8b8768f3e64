using System;
using System.Diagnostics;
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Holds one lazily created instance of each guardrail lookup; each is loaded on first access
    /// and kept until refreshed.
    /// </summary>
    public class Lookups : ILookupManager
    {
        private static ILookupManager _Instance;
        private static DefaultLookup<ActivityLookupValue> _ActivityLookup;
        private static DefaultLookup<BeamLookupValue> _BeamLookup;
        private static DefaultLookup<BlockLookupValue> _BlockLookup;
        private static DefaultLookup<EndLookupValue> _EndLookup;
        private static DefaultLookup<Generic1LookupValue> _Generic1Lookup;
        private static DefaultLookup<Generic2LookupValue> _Generic2Lookup;
        private static DefaultLookup<Generic3LookupValue> _Generic3Lookup;
        private static DefaultLookup<Generic4LookupValue> _Generic4Lookup;
        private static DefaultLookup<GuardrailTypeLookupValue> _GuardrailTypeLookup;
        private static DefaultLookup<PostLookupValue> _PostLookup;
        private static DefaultLookup<PurposeLookupValue> _PurposeLookup;
        private static DefaultLookup<WorkAuthorizationLookupValue> _WorkAuthorizationLookup;
        private static DefaultLookup<WorkReasonLookupValue> _WorkReasonLookup;
        private static DefaultLookup<WorkTypeLookupValue> _WorkTypeLookup;

        public static DefaultLookup<ActivityLookupValue> ActivityLookup
        { [DebuggerStepThrough] get { return _ActivityLookup ?? (_ActivityLookup = new DefaultLookup<ActivityLookupValue>(ActivityLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<BeamLookupValue> BeamLookup
        { [DebuggerStepThrough] get { return _BeamLookup ?? (_BeamLookup = new DefaultLookup<BeamLookupValue>(BeamLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<BlockLookupValue> BlockLookup
        { [DebuggerStepThrough] get { return _BlockLookup ?? (_BlockLookup = new DefaultLookup<BlockLookupValue>(BlockLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<EndLookupValue> EndLookup
        { [DebuggerStepThrough] get { return _EndLookup ?? (_EndLookup = new DefaultLookup<EndLookupValue>(EndLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<Generic1LookupValue> Generic1Lookup
        { [DebuggerStepThrough] get { return _Generic1Lookup ?? (_Generic1Lookup = new DefaultLookup<Generic1LookupValue>(Generic1LookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<Generic2LookupValue> Generic2Lookup
        { [DebuggerStepThrough] get { return _Generic2Lookup ?? (_Generic2Lookup = new DefaultLookup<Generic2LookupValue>(Generic2LookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<Generic3LookupValue> Generic3Lookup
        { [DebuggerStepThrough] get { return _Generic3Lookup ?? (_Generic3Lookup = new DefaultLookup<Generic3LookupValue>(Generic3LookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<Generic4LookupValue> Generic4Lookup
        { [DebuggerStepThrough] get { return _Generic4Lookup ?? (_Generic4Lookup = new DefaultLookup<Generic4LookupValue>(Generic4LookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<GuardrailTypeLookupValue> GuardrailTypeLookup
        { [DebuggerStepThrough] get { return _GuardrailTypeLookup ?? (_GuardrailTypeLookup = new DefaultLookup<GuardrailTypeLookupValue>(GuardrailTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<PostLookupValue> PostLookup
        { [DebuggerStepThrough] get { return _PostLookup ?? (_PostLookup = new DefaultLookup<PostLookupValue>(PostLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<PurposeLookupValue> PurposeLookup
        { [DebuggerStepThrough] get { return _PurposeLookup ?? (_PurposeLookup = new DefaultLookup<PurposeLookupValue>(PurposeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<WorkAuthorizationLookupValue> WorkAuthorizationLookup
        { [DebuggerStepThrough] get { return _WorkAuthorizationLookup ?? (_WorkAuthorizationLookup = new DefaultLookup<WorkAuthorizationLookupValue>(WorkAuthorizationLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<WorkReasonLookupValue> WorkReasonLookup
        { [DebuggerStepThrough] get { return _WorkReasonLookup ?? (_WorkReasonLookup = new DefaultLookup<WorkReasonLookupValue>(WorkReasonLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static DefaultLookup<WorkTypeLookupValue> WorkTypeLookup
        { [DebuggerStepThrough] get { return _WorkTypeLookup ?? (_WorkTypeLookup = new DefaultLookup<WorkTypeLookupValue>(WorkTypeLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); } }

        public static ILookupManager Instance()
        {
            return _Instance ?? (_Instance = new Lookups());
        }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.Guardrail; } }

        public String Name { get { return "Guardrail"; } }

        public Object[] FindValuesByType(Type type)
        {
            if (type == typeof(ActivityLookupValue))
                return ActivityLookup.ToArray();
            else if (type == typeof(BeamLookupValue))
                return BeamLookup.ToArray();
            else if (type == typeof(BlockLookupValue))
                return BlockLookup.ToArray();
            else if (type == typeof(EndLookupValue))
                return EndLookup.ToArray();
            else if (type == typeof(Generic1LookupValue))
                return Generic1Lookup.ToArray();
            else if (type == typeof(Generic2LookupValue))
                return Generic2Lookup.ToArray();
            else if (type == typeof(Generic3LookupValue))
                return Generic3Lookup.ToArray();
            else if (type == typeof(Generic4LookupValue))
                return Generic4Lookup.ToArray();
            else if (type == typeof(GuardrailTypeLookupValue))
                return GuardrailTypeLookup.ToArray();
            else if (type == typeof(PostLookupValue))
                return PostLookup.ToArray();
            else if (type == typeof(PurposeLookupValue))
                return PurposeLookup.ToArray();
            else if (type == typeof(WorkAuthorizationLookupValue))
                return WorkAuthorizationLookup.ToArray();
            else if (type == typeof(WorkReasonLookupValue))
                return WorkReasonLookup.ToArray();
            else if (type == typeof(WorkTypeLookupValue))
                return WorkTypeLookup.ToArray();
            else throw new NotImplementedException();
        }
    }
}
