using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_Post.
    /// </summary>
    public class PostLookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Public so callers can name the table without an instance. Table returns this same name.
        /// </summary>
        public const string TABLE = "zlkGRAIL_Post";

        public PostLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.PostLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
