using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_Generic2.
    /// </summary>
    public class Generic2LookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Guardrail.Load resolves Generic2 through this lookup, with ID 0 when no generic row
        /// exists.
        /// </summary>
        public const string TABLE = "zlkGRAIL_Generic2";

        public Generic2LookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.Generic2Lookup; } }

        public override String Table { get { return TABLE; } }
    }
}
