using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_WorkAuthorization.
    /// </summary>
    public class WorkAuthorizationLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkGRAIL_WorkAuthorization";

        /// <summary>
        /// Only the empty constructor exists, so an entry cannot be built from a code and
        /// description as PurposeLookupValue can.
        /// </summary>
        public WorkAuthorizationLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.WorkAuthorizationLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
