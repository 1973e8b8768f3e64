using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_WorkType.
    /// </summary>
    public class WorkTypeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkGRAIL_WorkType";

        public WorkTypeLookupValue()
        { }

        /// <summary>
        /// Builds an entry from a code and description already known. This constructor does no
        /// lookup read.
        /// </summary>
        public WorkTypeLookupValue(int id, string desc)
            : base(id, desc)
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.WorkTypeLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
