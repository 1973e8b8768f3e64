using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_Generic1.
    /// </summary>
    public class Generic1LookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Guardrail.Load resolves Generic1 through this lookup, with ID 0 when no generic row
        /// exists.
        /// </summary>
        public const string TABLE = "zlkGRAIL_Generic1";

        public Generic1LookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.Generic1Lookup; } }

        public override String Table { get { return TABLE; } }
    }
}
