using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_Generic4.
    /// </summary>
    public class Generic4LookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Guardrail.Load resolves Generic4 through this lookup, with ID 0 when no generic row
        /// exists.
        /// </summary>
        public const string TABLE = "zlkGRAIL_Generic4";

        public Generic4LookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.Generic4Lookup; } }

        public override String Table { get { return TABLE; } }
    }
}
