using System.Linq;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Lookup for ramp freeway connections to populate a combo box, read from the
	/// ramp freeway connection code table ordered by description.
	/// </summary>
	public class RampFreewayConnectionLookup : Lookup<RampFreewayConnectionLookupValue>
	{
        #region Constructor(s)
        /// <summary>
        /// Rows come back sorted by description, so item positions in this lookup follow
        /// description order, not code order.
        /// </summary>
        public RampFreewayConnectionLookup() : base(
            "SELECT code, description FROM zlkINTCHG_RampFWYConnSA ORDER BY description",
            CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
        #endregion
	}
}
