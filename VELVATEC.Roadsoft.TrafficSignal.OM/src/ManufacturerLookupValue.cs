using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Entry of zlkSIGNAL_Manufacturer.
    /// </summary>
    public class ManufacturerLookupValue : DefaultLookupValue
    {
        public const string TABLE = "zlkSIGNAL_Manufacturer";

        public ManufacturerLookupValue()
        { }

        public override IEnhancedLookup Lookup { get { return Lookups.ManufacturerLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
