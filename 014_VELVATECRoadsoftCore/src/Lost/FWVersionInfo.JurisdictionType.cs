using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core
{
    public partial class FWVersionInfo
    {
        /// <summary>
        /// The kind of jurisdiction the framework covers (the FW_VersionInfo table's JurisdictionType column).
        /// </summary>
        public FWJurisdictionType JurisdictionType { get; set; }
    }
}
