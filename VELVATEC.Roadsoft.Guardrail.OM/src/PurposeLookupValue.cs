using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_Purpose.
    /// </summary>
    public class PurposeLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkGRAIL_Purpose";

        public PurposeLookupValue()
        { }

        /// <summary>
        /// Builds an entry from a code and description already known. This constructor does no
        /// lookup read.
        /// </summary>
        public PurposeLookupValue(int id, string desc)
            : base(id, desc)
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.PurposeLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
