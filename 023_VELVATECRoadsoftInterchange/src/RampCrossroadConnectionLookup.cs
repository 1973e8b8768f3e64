using System.Linq;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Lookup for ramp crossroad connections to populate a combo box, read from the
	/// ramp crossroad connection code table ordered by description.
	/// </summary>
	public class RampCrossroadConnectionLookup : Lookup<RampCrossroadConnectionLookupValue>
	{
        #region Constructor(s)
        /// <summary>
        /// Rows come back sorted by description, so item positions in this lookup follow
        /// description order, not code order.
        /// </summary>
        public RampCrossroadConnectionLookup() : base(
            "SELECT code, description FROM zlkINTCHG_RampCrossRoadConnSA ORDER BY description",
            CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
        #endregion
	}
}
