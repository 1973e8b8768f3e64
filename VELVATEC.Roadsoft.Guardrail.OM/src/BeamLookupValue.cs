using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Entry of zlkGRAIL_Beam.
    /// </summary>
    public class BeamLookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Table and Lookup must name the same beam list; the class overrides only these two.
        /// </summary>
        public const string TABLE = "zlkGRAIL_Beam";

        public BeamLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.BeamLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
