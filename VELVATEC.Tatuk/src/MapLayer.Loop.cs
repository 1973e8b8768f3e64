using System.Collections.Generic;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public abstract partial class MapLayer
    {
        /// <summary>
        /// The shapes of the layer, in the kernel layer's own order.
        /// </summary>
        public IEnumerable<DRAROVEL_Shape> Loop()
        {
            foreach (DRAROVEL_Shape shape in RequireOpen().Loop())
            {
                yield return shape;
            }
        }
    }
}
