using System;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core
{
    public partial class FWVersionInfo
    {
        /// <summary>
        /// The kind of jurisdiction the framework covers. Where the licence tells it is lost: the
        /// FW_VersionInfo read gives only the state, jurisdiction code and name.
        /// </summary>
        public FWJurisdictionType JurisdictionType
        {
            get { throw new NotSupportedException("FWVersionInfo.JurisdictionType is lost: the licence field it is read from is not known."); }
        }
    }
}
