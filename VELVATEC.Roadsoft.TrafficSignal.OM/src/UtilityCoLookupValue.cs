using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Entry of zlkSIGNAL_UtilityCo.
    /// </summary>
    public class UtilityCoLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkSIGNAL_UtilityCo";

        public UtilityCoLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.UtilityCoLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
