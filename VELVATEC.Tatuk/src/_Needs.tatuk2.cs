// Private copy of tatuk1's MapLayer, only what TatukUtils needs to build; deleted once tatuk1's MapLayer is in.
namespace VELVATEC.Tatuk
{
    public class MapLayer
    {
        public LorlaRel.RENNORIX.DRAROVEL_LayerAbstract DRAROVELLayer { get; set; }
    }
}
