using System;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// Entry of zlkSIGNAL_DirFaces.
    /// </summary>
    public class DirFacesLookupValue : DefaultLookupValue
    {
        /// <summary>
        /// This is the table name that Table returns for every entry of this kind.
        /// </summary>
        public const string TABLE = "zlkSIGNAL_DirFaces";

        public DirFacesLookupValue()
        { }

        /// <summary>
        /// Each entry points back to the shared lookup in Lookups, not to one of its own.
        /// </summary>
        public override IEnhancedLookup Lookup { get { return Lookups.DirFacesLookup; } }

        public override String Table { get { return TABLE; } }
    }
}
