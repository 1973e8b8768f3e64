using System.Linq;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Lookup for operations to populate a combo box, read from the
	/// operation code table ordered by description.
	/// </summary>
	public class OperationLookup : Lookup<OperationLookupValue>
	{
        #region Constructor(s)
        /// <summary>
        /// Rows come back sorted by description, so item positions in this lookup follow
        /// description order, not code order.
        /// </summary>
        public OperationLookup() : base(
            "SELECT code, description FROM zlkINTCHG_Operation ORDER BY description",
            CoreUtils.GlobalUserInfo.ConnectionInfo)
        {
        }
        #endregion
	}
}
