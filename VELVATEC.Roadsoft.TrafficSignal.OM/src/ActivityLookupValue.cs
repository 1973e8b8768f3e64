using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Entry of zlkSIGNAL_Activity.
    /// </summary>
    public class ActivityLookupValue : DefaultLookupValue
    {
        /// <summary>
        /// Table returns this constant, so the table name is kept in one place.
        /// </summary>
        public const string TABLE = "zlkSIGNAL_Activity";

        public ActivityLookupValue()
        { }

        /// <summary>
        /// Every value reports Lookups.ActivityLookup as its lookup.
        /// </summary>
        public override IEnhancedLookup Lookup { get { return Lookups.ActivityLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
