using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_Type.
    /// </summary>
    public class GuardrailTypeLookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Guardrail.Load resolves GuardrailType through this lookup; Table and Lookup must name
        /// the same list.
        /// </summary>
        public const string TABLE = "zlkGRAIL_Type";

        public GuardrailTypeLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.GuardrailTypeLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
