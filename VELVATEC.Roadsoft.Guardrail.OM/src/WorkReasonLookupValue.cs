using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_WorkReason.
    /// </summary>
    public class WorkReasonLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkGRAIL_WorkReason";

        /// <summary>
        /// Only the empty constructor exists. There is no code-and-description constructor like
        /// WorkTypeLookupValue has.
        /// </summary>
        public WorkReasonLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.WorkReasonLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
