using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_Activity.
    /// </summary>
    public class ActivityLookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Table and Lookup must name the same activity list; the class overrides only these two.
        /// </summary>
        public const string TABLE = "zlkGRAIL_Activity";

        public ActivityLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.ActivityLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
