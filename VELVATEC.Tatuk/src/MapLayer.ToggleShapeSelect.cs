using System.Collections.Generic;
using System.Linq;

namespace VELVATEC.Tatuk
{
    public abstract partial class MapLayer
    {
        /// <summary>Changes the shapes with these UIDs between selected and not (see the shapes' overload).</summary>
        public void ToggleShapeSelect(IEnumerable<int> uids, bool keepCurrentSelection = false)
        {
            ToggleShapeSelect(uids.Select(uid => VectorLayer == null ? null : VectorLayer.GetShape(uid)).ToList(), keepCurrentSelection);
        }
    }
}
