using System.Linq;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Lookup for median types to populate a combo box, read from the
	/// median type code table ordered by description.
	/// </summary>
	public class MedianTypeLookup : Lookup<MedianTypeLookupValue>
	{
        #region Constructor(s)
        /// <summary>
        /// Rows come back sorted by description, so item positions in this lookup follow
        /// description order, not code order.
        /// </summary>
        public MedianTypeLookup() : base(
            "SELECT code, description FROM zlkINTCHG_MedianType ORDER BY description",
            CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
        #endregion
	}
}
