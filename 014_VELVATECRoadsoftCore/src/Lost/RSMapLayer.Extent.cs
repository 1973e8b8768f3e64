using System.Collections.Generic;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core
{
    public abstract partial class RSMapLayer
    {
        /// <summary>The extent of these shapes of the layer.</summary>
        public Extent GetExtent(IEnumerable<int> uids)
        {
            return TatukUtils.GetExtent(this, uids);
        }
    }
}
