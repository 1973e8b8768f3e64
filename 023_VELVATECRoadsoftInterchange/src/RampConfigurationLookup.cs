using System.Linq;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Lookup for ramp configurations to populate a combo box, read from the
	/// ramp configuration code table ordered by description.
	/// </summary>
	public class RampConfigurationLookup : Lookup<RampConfigurationLookupValue>
	{
        #region Constructor(s)
        /// <summary>
        /// Rows come back sorted by description, so item positions in this lookup follow
        /// description order, not code order.
        /// </summary>
        public RampConfigurationLookup() : base(
            "SELECT code, description FROM zlkINTCHG_RampConfig ORDER BY description",
            CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
        #endregion
	}
}
