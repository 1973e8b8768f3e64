using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_Block.
    /// </summary>
    public class BlockLookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Table and Lookup must name the same block list; the class overrides only these two.
        /// </summary>
        public const string TABLE = "zlkGRAIL_Block";

        public BlockLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.BlockLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
