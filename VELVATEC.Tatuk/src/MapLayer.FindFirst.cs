using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public abstract partial class MapLayer
    {
        /// <summary>
        /// The first shape of the layer, or null when the layer holds none.
        /// </summary>
        public DRAROVEL_Shape FindFirst()
        {
            return RequireOpen().FindFirst();
        }
    }
}
