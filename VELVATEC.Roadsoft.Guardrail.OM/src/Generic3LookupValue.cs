using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_Generic3.
    /// </summary>
    public class Generic3LookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Guardrail.Load resolves Generic3 through this lookup, with ID 0 when no generic row
        /// exists.
        /// </summary>
        public const string TABLE = "zlkGRAIL_Generic3";

        public Generic3LookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.Generic3Lookup; } }

        public override String Table { get { return TABLE; } }
    }
}
