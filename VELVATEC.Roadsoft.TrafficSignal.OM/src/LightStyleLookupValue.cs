using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Entry of zlkSIGNAL_LightStyle.
    /// </summary>
    public class LightStyleLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkSIGNAL_LightStyle";

        public LightStyleLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.LightStyleLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
