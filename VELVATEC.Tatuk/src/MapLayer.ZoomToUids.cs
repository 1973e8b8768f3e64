using System.Collections.Generic;

namespace VELVATEC.Tatuk
{
    public abstract partial class MapLayer
    {
        /// <summary>
        /// Shows the shapes on the viewer, with no margin.
        /// </summary>
        public void ZoomTo(IEnumerable<int> uids)
        {
            ZoomTo(uids, 0);
        }
    }
}
