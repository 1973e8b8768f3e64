using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_End.
    /// </summary>
    public class EndLookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Guardrail.Load resolves both ApproachEnd and DepartingEnd through Lookups.EndLookup;
        /// Table must stay its table.
        /// </summary>
        public const string TABLE = "zlkGRAIL_End";

        public EndLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.EndLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
